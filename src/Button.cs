/*
 * On a recognized long press, copies this object's material color onto the object named "Big
 * Cube". With no LongPressGesture attached, nothing is subscribed.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class Button : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		if(GetComponent<LongPressGesture>() !=null)
		{	
			GetComponent<LongPressGesture>().StateChanged += onPress;
		}
		
	}
	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			GameObject.Find("Big Cube").renderer.material.color = renderer.material.color;
		}
	}
}
