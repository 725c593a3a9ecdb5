/*
 * Swaps a button's texture between pressed and released looks as tap gestures change, and plays an
 * optional sound on press. On a recognized tap it sends a named message with an optional
 * parameter, either to this object's components or up through its parents. Another script can
 * disable it by message, after which it ignores gestures.
 */
using UnityEngine;

using TouchScript.Gestures;

public class ButtonSendMessage : MonoBehaviour 
{
	public Renderer buttonMesh;
	public Texture buttonUp;
	public Texture buttonDown;
	public AudioClip soundButton;
	public string messageToSend;
	public bool isRequireReceiver;
	public bool isMessageUp = true;
	// Sent with the message when set: MailBoxBehaviour gives its buttons the nest id.
	public object parameter;
	
	
	
	//-------------------------
	// START
	//-------------------------
	#region START
	void Start () 
	{
		if (GetComponent<TapGesture>() != null) 
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
		if (buttonMesh == null || buttonUp == null || buttonDown == null) 
		{
			Debug.LogError("BUTTON "+gameObject.name+" DONT HAVE SOME COMPONENTS");
		}
		//Init button texture
		buttonMesh.material.mainTexture = buttonUp;
	}
	#endregion
	//-------------------------
	
	
	
	
	//-------------------------
	// UPDATE
	//-------------------------
	#region UPDATE
	void Update () 
	{
	
	}
	#endregion
	//-------------------------
	
	
	
	
	
	//-------------------------
	// BUTTON EVENTS
	//-------------------------
	#region BUTTON_EVENTS
	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		// While disabled, gestures leave the texture unchanged, play no sound and send no message.
		if (!enabled) return;
		switch (e.State)
		{
		case Gesture.GestureState.Began:
			//Here the button turn gain white
			buttonMesh.material.mainTexture = buttonDown;	
			if (soundButton != null) 
			{
				AudioManager.PlaySFX(soundButton, false);
			}			
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Recognized:
			ButtonAction();			
			break;
		// Cancelled, failed and any other states reset the texture to the released look.
		default:
			buttonMesh.material.mainTexture = buttonUp;			
			break;
		}
	
	}
	
	
	private void ButtonAction () 
	{
		// The Recognized case does not reach the default branch, so the released texture is
		// restored here.
		buttonMesh.material.mainTexture = buttonUp;
		
		if (!string.IsNullOrEmpty(messageToSend)) 
		{
			// isMessageUp selects SendMessageUpwards, which also reaches parent objects.
			// isRequireReceiver makes Unity log an error when no method handles the message.
			if (!isMessageUp) 
			{
				if (!isRequireReceiver) 
				{					
					SendMessage(messageToSend, parameter, SendMessageOptions.DontRequireReceiver);
				} 
				else  
				{				
					SendMessage(messageToSend, parameter, SendMessageOptions.RequireReceiver);				
				}
			} 
			else 
			{
				if (!isRequireReceiver) 
				{					
					SendMessageUpwards(messageToSend, parameter, SendMessageOptions.DontRequireReceiver);
				} 
				else  
				{				
					SendMessageUpwards(messageToSend, parameter, SendMessageOptions.RequireReceiver);				
				}	
			}			
		}
		else 
		{
			Debug.LogError("BUTTON "+gameObject.name+" DON'T HAVE A MESSAGE TO SEND. USELESS BUTTON");
		}
	}
	
	// FieldsController enables the button only while all its fields are valid.
	void MSGEnableButton()
	{
		enabled = true;
	}
	
	void MSGDisableButton()
	{
		enabled = false;
	}
	
	#endregion
	//-------------------------
	
	
	
}
