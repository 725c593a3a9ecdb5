/*
 * Lowers the button 0.08 along the parent's up axis while pressed. On release it restores the
 * height and rotates the object named "Cubes" about this button's up direction.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class SideButton : MonoBehaviour
{
	private float startY;
	// Use this for initialization
	void Start ()
	{
		startY = transform.localPosition.y;
		if(GetComponent<PressGesture>() !=null)
		{	
			GetComponent<PressGesture>().StateChanged += onPress;
		}	
		if(GetComponent<ReleaseGesture>() !=null)
		{	
			GetComponent<ReleaseGesture>().StateChanged += onRelease;
		}	
	}
	void onRelease(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			// The position is rebuilt from the stored height alone, so x and z become zero on
			// every press and release.
			transform.localPosition = Vector3.up * startY;
			Cubes cube = GameObject.Find("Cubes").GetComponent<Cubes>();
			cube.Rotate(transform.up);
		}
	}
	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			transform.localPosition = Vector3.up * (startY-.08f);
		}
	}
}
