/*
 * Skate selection button. A completed tap plays a sound and stores skateNumber in
 * ApplicationController. Each frame the sprite shows down if this button's skate is selected and
 * up otherwise, so only the selected button looks pressed.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class SelectSkateButton : MonoBehaviour 
{
	public int skateNumber;
	public AudioClip sound;
	public Sprite down;
	public Sprite up;

	public SpriteRenderer buttonRender;

	void Awake()
	{
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}	
	}

	void Start () 
	{
		if(ApplicationController.instance.GetSkate() == skateNumber)
		{
			buttonRender.sprite = down;
		}
		else
		{
			buttonRender.sprite = up;
		}
	}

	void Update()
	{
		if(ApplicationController.instance.GetSkate() == skateNumber)
		{
			buttonRender.sprite = down;
		}
		else
		{
			buttonRender.sprite = up;
		}
	}

	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
        switch (e.State)
        {
            case Gesture.GestureState.Began:
                break;
            case Gesture.GestureState.Changed:
                break;
            case Gesture.GestureState.Ended:
                AudioManager.PlaySFX(sound);
                ApplicationController.instance.SetSkate(skateNumber);
                // The sprite is set at once, although Update would set it on the next frame
                // anyway.
                buttonRender.sprite = down;
                break;
            case Gesture.GestureState.Cancelled:
                break;
            case Gesture.GestureState.Failed:
                break;
        }
	}
}
