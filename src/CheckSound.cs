using UnityEngine;

public class CheckSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The audio setting is read once at Start. Turning sound on later does not start this
		// source.
		if(ApplicationController.instance.GetAudioOn())
		{
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
