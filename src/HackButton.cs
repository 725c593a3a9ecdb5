/*
 * Hidden debug trigger. Each recognized tap counts up, and once clicksToActivation taps are
 * reached, the chosen hackFunction runs: wiping PlayerPrefs and returning to MainMenu, opening the
 * LolipopPresent scene, or activating pictures.
 */
using UnityEngine;

public class HackButton : MonoBehaviour {

	public enum HackFunctions {
		CLEAR_PLAYER_PREFS,
		OTHER,
		GIFT_SCENE,
		UNLOCK_SHAPES,
		FLURY
	};

	public HackFunctions hackFunction;

	private int clicks = 0;

	public int clicksToActivation = 7;



	void Awake () {
		// Requires a TapGesture on the same object, because the lookup result is used without a
		// null check.
		GetComponent<TouchScript.Gestures.TapGesture>().StateChanged += OnStateChanged;

	}
	
	// Pressionando o Botão
	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch (e.State) {
		case TouchScript.Gestures.Gesture.GestureState.Began:
			break;
		case TouchScript.Gestures.Gesture.GestureState.Changed:
			break;
		case TouchScript.Gestures.Gesture.GestureState.Recognized:
			clicks++;
			// The counter resets after the CLEAR_PLAYER_PREFS, GIFT_SCENE and UNLOCK_SHAPES
			// actions. With the default of 7, the seventh tap fires and counting starts again.
			if (clicks >= clicksToActivation) {
				switch (hackFunction) {
				case HackFunctions.CLEAR_PLAYER_PREFS:
					PlayerPrefs.DeleteAll ();
					Application.LoadLevel("MainMenu");
					Debug.Log ("HackFunction: " + hackFunction);
					clicks = 0;
					break;
				case HackFunctions.GIFT_SCENE:
					// Restores normal speed so the loaded scene does not start paused or slowed.
					Time.timeScale = 1;
					Application.LoadLevel("LolipopPresent");
					Debug.Log ("HackFunction: " + hackFunction);
					clicks = 0;
					break;
				case HackFunctions.UNLOCK_SHAPES:
					// Activates picture indices 0 through 15, a fixed count.
					for (int i = 0; i < 16; i++) {
						ApplicationController.ActivePicture (i);
					}
					Debug.Log ("HackFunction: " + hackFunction);
					clicks = 0;
					break;
				case HackFunctions.FLURY:
					break;
				}
				
			}
			break;
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
