/*
 * Plays the audio clip through AudioManager.PlaySFX as soon as a TapGesture on this object enters
 * Began, before the tap is recognized. Nothing is hooked if the object has no TapGesture.
 */
using UnityEngine;

public class TapAudio : MonoBehaviour {
	
	public AudioClip audio;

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

	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
			case TouchScript.Gestures.Gesture.GestureState.Began:
				AudioManager.PlaySFX(audio, false);
				break;
		}
	}
	

}
