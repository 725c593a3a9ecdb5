/*
 * Shrinks the object to 70% of its starting scale when a press is recognized and restores that
 * scale on release. Each handler is attached only if its gesture component is present.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class Bump : MonoBehaviour
{
	Vector3 startScale;
	
	void Start ()
	{
		if(GetComponent<PressGesture>() !=null)
		{	
			GetComponent<PressGesture>().StateChanged += onPress;
		}		
		if(GetComponent<ReleaseGesture>() !=null)
		{	
			GetComponent<ReleaseGesture>().StateChanged += onRelease;
		}
		
		startScale = transform.localScale;
	}
	
	private void onRelease(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			transform.localScale = startScale;
		}
	}
	
	private void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			transform.localScale = startScale*.7f;
		}
	}
}
