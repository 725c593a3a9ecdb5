/*
 * Opens the assigned form when a tap is recognized. It destroys its own GameObject on the first
 * frame in which ApplicationController reports the form as signed.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class FormButton : MonoBehaviour
{
	public GameObject form;
	void Start()
	{
		if (GetComponent<TapGesture>() != null)
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
	}

	void Update()
	{
		if (ApplicationController.instance.SignedForm())
			Destroy(gameObject);
	}

	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
			case Gesture.GestureState.Began:
				break;
			case Gesture.GestureState.Changed:
				break;
			case Gesture.GestureState.Recognized:
				// Acts only on Recognized, after the tap completes.
				form.SetActive(true);
				break;
			case Gesture.GestureState.Cancelled:
				break;
		}
	}
}
