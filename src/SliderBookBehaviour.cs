/*
 * Turns a horizontal drag on a SimpleTapGesture into one page turn in BookManager. Dragging right
 * by minSlid or more from the start position goes back a page, and dragging left by that much goes
 * forward.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript.Events;

public class SliderBookBehaviour : MonoBehaviour 
{
	BookManager bookManager;

	public float minSlid;
	
	Vector3 targetPosition;

	bool moved;
	
	Vector2 startPositionSlider;

	// Use this for initialization
	void Start () 
	{
		bookManager = FindObjectOfType(typeof(BookManager)) as BookManager;

			GetComponent<SimpleTapGesture>().StateChanged += delegate(object sender, GestureStateChangeEventArgs args) 
			{
				SimpleTapGesture gesture = sender as SimpleTapGesture;

		    	switch (args.State)
	        	{
	            	case Gesture.GestureState.Began:
	            	startPositionSlider = gesture.ScreenPosition;
	            	Debug.Log("Began");
	                	break;
	            	case Gesture.GestureState.Changed:
					targetPosition = new Vector3(gesture.ScreenPosition.x, gesture.ScreenPosition.y, 0);
					Debug.Log("Changed");

					// moved allows only one page turn per gesture; it resets on Ended, Cancelled
					// or Failed.
					if(moved == false)
					{
						// Example: with minSlid 50 and a start x of 100, reaching x 150 turns
						// back, x 50 turns forward, and anything in between does nothing.
						if((gesture.ScreenPosition.x - startPositionSlider.x) >= minSlid)
						{
							bookManager.PreviousPage();
							moved = true;
						}
						else if ((gesture.ScreenPosition.x - startPositionSlider.x) <= -minSlid)
						{
							bookManager.NextPage();
							moved = true;
						}
					}

	            	break;

	            	case Gesture.GestureState.Ended:
	            	Debug.Log("Ended");
	            	moved = false;
	                break;

	            	case Gesture.GestureState.Cancelled:
	            	Debug.Log("Cancelled");
	            	moved = false;
	                break;

	            	case Gesture.GestureState.Failed:
	            	Debug.Log("Failed");
	            	moved = false;
	                break;
	        	}

			};
	}
	
	void Update () 
	{
	}
}
