/*
 * Loads the scene named in loadSceneName when a press gesture on this object reaches the Ended
 * state.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class NewGameButtonBehaviour : MonoBehaviour 
{

	public string loadSceneName;
	
	
	
	private void Start()
	{
		if (GetComponent<PressGesture>() != null)
        {
            GetComponent<PressGesture>().StateChanged += onPress;
        }
	}

    private void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
    {
		
        // Other gesture states are ignored, so the scene loads only when the gesture ends.
        if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended)
            Application.LoadLevel(loadSceneName);
    }



}
