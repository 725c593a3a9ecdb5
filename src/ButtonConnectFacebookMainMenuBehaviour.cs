/*
 * Starts a Facebook log-in through the scene's FacebookController when the attached tap gesture is
 * recognized. Every other gesture state is ignored.
 */
using UnityEngine;


using TouchScript.Gestures;

public class ButtonConnectFacebookMainMenuBehaviour : MonoBehaviour
{
	
	private FacebookController fbController;

	
	private void Start () 
	{
		// Without a TapGesture the handler is never attached, and this button can never trigger a
		// log-in.
		if (GetComponent<TapGesture>() != null) 
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}	
		fbController =  FindObjectOfType(typeof(FacebookController)) as FacebookController;
	}
	
	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{		
		switch (e.State)
		{
		case Gesture.GestureState.Began:		
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Recognized:	
			ConnectFacebook();
			break;
		case Gesture.GestureState.Cancelled:
			break;
		case Gesture.GestureState.Failed:
			break;
		}		
	}
	
	private void ConnectFacebook() 
	{
		// Looks the controller up again at tap time, so one created after Start is still found. If
		// none exists, the tap does nothing.
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if (fbController != null) 
		{
			fbController.DoTaskLogIn();
		}	
	}	
}
