/*
 * Turns a recognized flick on this object into a character change. A leftward flick (negative
 * screen x) calls moveRight on the right button, and any other flick calls moveLeft on the left
 * button. Every other gesture state is ignored.
 */
using UnityEngine;

public class SwipeScriptPlayers : MonoBehaviour {

	public ChangeCharButton changeCharBtnRight;
	public ChangeCharButton changeCharBtnLeft;

	// Use this for initialization
	void Start () {
		if(GetComponent<TouchScript.Gestures.FlickGesture>()!=null)
		{
			GetComponent<TouchScript.Gestures.FlickGesture>().StateChanged += onChanged;
		}
	}

	void onChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		TouchScript.Gestures.FlickGesture gesture =  sender as TouchScript.Gestures.FlickGesture;
		if(gestureStateChangeEventArgs.State == TouchScript.Gestures.Gesture.GestureState.Recognized)
		{
			if(gesture.ScreenFlickVector.x < 0)
			{
				changeCharBtnRight.moveRight();
			}
			else
			{
				changeCharBtnLeft.moveLeft();
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
