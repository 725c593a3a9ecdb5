/*
 * Calls NextLevel on the assigned SaveMeButton when a tap is recognized. If no TapGesture is
 * attached, nothing subscribes.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;


public class VideoTap : MonoBehaviour
{
	
	public SaveMeButton saveme;
	// Use this for initialization
	void Start ()
	{
		if(GetComponent<TapGesture>() !=null)
		{	
			GetComponent<TapGesture>().StateChanged += onPress;
		}
		
	}
	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Recognized)
		{
			saveme.NextLevel();
		}
	}
	
	void Update ()
	{
	}
	
}
