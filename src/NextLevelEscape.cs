/*
 * On a completed tap, hides the save-me screen and advances to the next level through the
 * referenced SaveMeButton.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class NextLevelEscape : MonoBehaviour 
{
	/// <summary>
	/// Must be assigned in the Inspector, since Start does not look it up.
	/// </summary>
	public SaveMeButton saveme;
	
	void Start () 
	{
		if (GetComponent<TapGesture>() != null) 
        {
            GetComponent<TapGesture>().StateChanged += OnStateChanged;
        }
	}
	
	void Update () 
	{
        
	}
	
	  private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
    {
        switch (e.State)
        {
            case Gesture.GestureState.Began:
				break;
            case Gesture.GestureState.Changed:
				break;
            // The screen is hidden before NextLevel is called; every other gesture state does
            // nothing.
            case Gesture.GestureState.Ended:
				saveme.screen.SetActive(false);
				saveme.NextLevel();
				break;
            case Gesture.GestureState.Cancelled:
				break;
            case Gesture.GestureState.Failed:
				break;
				
        }
    }
	
}
