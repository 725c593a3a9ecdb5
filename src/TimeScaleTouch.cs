/*
 * The first tap on this object runs the game at triple speed; the coroutine then restores normal
 * speed, shows touchToContinue and deactivates this object. pressed stops further taps from
 * restarting the speed-up.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using TouchScript.Events;
public class TimeScaleTouch : MonoBehaviour {
	private bool pressed;
	public GameObject touchToContinue;

	// Use this for initialization
	void Start () {
		pressed = false;
		if(GetComponent<TapGesture>()!=null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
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
			
					if(!pressed)
					{
					Time.timeScale = 3;
						StartCoroutine("NormalSpeed");
						pressed = true;
					} 
					break;
				case Gesture.GestureState.Changed:
					break;
				case Gesture.GestureState.Ended:
					break;
				case Gesture.GestureState.Cancelled:
					break;
				case Gesture.GestureState.Failed:
					break;
		}
	}

	IEnumerator NormalSpeed()
	{
		// WaitForSeconds counts scaled time, so at timeScale 3 this wait ends after about 0.67
		// real seconds.
		yield return new WaitForSeconds(2);
		Time.timeScale = 1;
		touchToContinue.SetActive(true);
		gameObject.SetActive(false);
	}

}
