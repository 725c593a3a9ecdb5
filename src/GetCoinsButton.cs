/*
 * Store button that opens the free-coins section. Update shows the pressed texture whenever that
 * section is active, and the start of a tap opens it, plays the sound and logs the click.
 * GetTheCoins and Consume set and clear a flag.
 */
using UnityEngine;

public class GetCoinsButton : MonoBehaviour {
	
	public int numberOfStars;
	
	private bool getTheCoins;
	
	private Vector3 localPress;
	
	public GameObject logo;
	public Texture buttonUp;
	public Texture buttonDown;
	
	public StoreSectionsController controller;
	public AudioClip soundButton;
	
	// Use this for initialization
	void Start () {
		
		getTheCoins = false;
		 
		localPress = new Vector3();
		
		// The tap handler is attached only when a TapGesture is present on the object.
		if (GetComponent<TouchScript.Gestures.TapGesture>() != null)
        {
			GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (controller.freeCoins.activeSelf){
			logo.renderer.material.mainTexture = buttonDown;
		} else {
			logo.renderer.material.mainTexture = buttonUp;
		}
	}
	
	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
    {
        TouchScript.Gestures.TapGesture gesture = sender as TouchScript.Gestures.TapGesture;
        switch (e.State)
        {
            // Acts as soon as the gesture begins and does not wait for the tap to end.
            case TouchScript.Gestures.Gesture.GestureState.Began:
				
				localPress = gesture.ScreenPosition;
				
				controller.ShowFreeCoins();
				if(soundButton != null) {
					AudioManager.PlaySFX(soundButton, false);
				}
				LogEvents.logClickFreeGold();
				
				break;
			
			case TouchScript.Gestures.Gesture.GestureState.Changed:
				
				break;
			
			case TouchScript.Gestures.Gesture.GestureState.Ended:
				
				break;
			
			case TouchScript.Gestures.Gesture.GestureState.Cancelled:
			    
			    break;
		}
	}
	
	/// <summary>
	/// Always returns true after setting the flag.
	/// </summary>
	public bool GetTheCoins(){
		
		getTheCoins = true;
		
		return getTheCoins;
		
	}
	
	public void Consume(){
		
		getTheCoins = false;
		
	}
	
}
