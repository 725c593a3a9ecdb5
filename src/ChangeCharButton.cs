using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

// An arrow of the character select: turns the carousel and selects the character it brings to the front.
public class ChangeCharButton : MonoBehaviour {

	public bool right;
	public GameCharactersSelect charactersSelect;

	// The carousel's front character, the same for both arrows.
	public int atChar {
		get { return System.Array.IndexOf(charactersSelect.chars, charactersSelect.charFocused); }
	}

	void Start () {
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}

	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		if(e.State != Gesture.GestureState.Recognized)
			return;
		if(right) moveRight(); else moveLeft();
	}

	public void moveRight(){
		charactersSelect.GoRight();
		ApplicationController.instance.SelectChar(charactersSelect.charFocused.character);
	}

	public void moveLeft(){
		charactersSelect.GoLeft();
		ApplicationController.instance.SelectChar(charactersSelect.charFocused.character);
	}
}
