/*
 * Drives one touch-input form field. A tap that begins sends MSGRequestFocus with this object's
 * name up to the FieldsController on an ancestor. That controller answers with the MSG messages
 * below, which swap the background texture and record whether the text passed validation. The
 * controller reads the keyboard type, length limits and validator set here when the field gains
 * focus or is validated.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

/* Controller behaviour for objects Fields, SMS
 * 
 * This behaviour is not independende,
 * it requires a FieldsController attached on Something in the scene
 * 
 * 
 * 
 */
public class FieldBehaviour : MonoBehaviour
{

	public string fieldName;

	public TouchScreenKeyboardType keyboardType;
	public Renderer fieldBackground;
	public BoxCollider fieldBoxCollider;
	public Texture2D textureFieldInvalid;
	public Texture2D textureFieldSelected;
	public Texture2D textureFieldUnselected;

	/// <summary>
	/// Starts false, so an untouched field counts as invalid until the controller validates it.
	/// </summary>
	private bool validData = false;

	[Range(1, 255)]
	public int maxChars = 30;
	public bool limitToMaxChars = true;
	public bool limitToCollider = true;

	public FormValidatorType validatorType = FormValidatorType.NOT_EMPTY;

	public bool valid { get { return validData; } }


	void Start()
	{
		if (GetComponent<TapGesture>() != null)
			GetComponent<TapGesture>().StateChanged += OnStateChanged;

		if (string.IsNullOrEmpty(fieldName))
		{
			Debug.LogError("Field Name CANNOT BE empty !!!");
		}
	}

	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
			case Gesture.GestureState.Began:
				// Focus is requested on Began rather than Recognized, so the field reacts as soon
				// as the touch starts.
				this.AskToFocus();
				break;
			case Gesture.GestureState.Changed:
				break;
			case Gesture.GestureState.Recognized:
				break;
		}

	}

	private void AskToFocus()
	{
		this.SendMessageUpwards("MSGRequestFocus", this.gameObject.name);
	}

	void MSGYouHaveFocus()
	{
		this.fieldBackground.material.mainTexture = this.textureFieldSelected;
	}
	void MSGYouLoseYourFocusAndHaveValidData()
	{
		validData = true;
		this.fieldBackground.material.mainTexture = this.textureFieldUnselected;
	}

	void MSGYouLoseYourFocusAndHaveInvalidData()
	{
		validData = false;
		this.fieldBackground.material.mainTexture = this.textureFieldInvalid;
	}
}
