/*
 * When a TapGesture on this object is recognized, loads the "NewHighscore" scene if
 * ApplicationController reports a record, and "End_Game_Skate" otherwise; every other gesture
 * state does nothing.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;
public class TouchToContinue : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(GetComponent<TouchScript.Gestures.TapGesture>()!=null)
		{
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
			case Gesture.GestureState.Began:
				break;
			case Gesture.GestureState.Changed:
				break;
			case Gesture.GestureState.Recognized:
				LoadScene();
				
				break;
			case Gesture.GestureState.Cancelled:
				break;
			case Gesture.GestureState.Failed:
				break;
			}
	}

	private void LoadScene()
	{
		// Application.LoadLevel replaces the current scene, so this object is unloaded with it.
		if (ApplicationController.instance.GotRecord ()) {
						Application.LoadLevel ("NewHighscore");
				} else {
						Application.LoadLevel ("End_Game_Skate");
				}

	}


}
