/*
 * Runs a touch-keyboard form made of the GameObjects in objectFields, each with a TextMesh and a
 * FieldBehaviour. MSGRequestFocus selects the named field, copies its limits and opens the
 * on-screen keyboard on mobile, while every other field is validated and told its result. Update
 * runs at most once per 0.1 second through the Wait coroutine: it copies the keyboard text into
 * the selected field and rolls back text that breaks a limit. When the keyboard closes,
 * CheckSendButton validates everything and enables or disables sendButton. GetFieldsData returns
 * data only after IsAllFieldsValid has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Events;


/* ADD THIS BEHAVIOUR SOMEWHERE IN THE SCENE!
 * 
 * Controls all the field behaviours
 * 
 * 
 * 
 */
public class FieldsController : MonoBehaviour
{
	/// <summary>
	/// Null until OpenTouchKeyboard opens a keyboard, so it stays null off mobile.
	/// </summary>
	public TouchScreenKeyboard keyb
	{
		get
		{
			return this.touchKeyboard;
		}
	}
	
	
	public GameObject[] objectFields;
	
	/// <summary>
	/// Name of the focused field's GameObject, not its FieldBehaviour.fieldName.
	/// </summary>
	public string selectedFieldName;
	
	private GameObject selectedField;
	
	private string textBuffer;
	
	/// <summary>
	/// Text accepted on the previous pass, used as the base for rolling back text that broke a
	/// limit.
	/// </summary>
	private string lastbuffer;
	
	private bool isMobile;
	
	/// <summary>
	/// True while the Wait coroutine runs; Update does nothing during that time.
	/// </summary>
	private bool waiting;
	
	
	
	private TouchScreenKeyboard touchKeyboard;
	
	public AudioClip soundField;
	
	public GameObject sendButton;

	private Dictionary<string, object> dictFields = new Dictionary<string, object>();
	
	
	// Use this for initialization
	void Start()
	{
		selectedField = null;
		textBuffer = "";
		lastbuffer = "";
		isMobile = (Application.platform == RuntimePlatform.IPhonePlayer ||
					Application.platform == RuntimePlatform.Android);
		
		waiting = false;
		
		ClearFields();
		
		
		// Starts with focus on the object named _01_name; if no field has that name, every field
		// is only validated.
		this.MSGRequestFocus("_01_name");
		
		
	}
	
	
	private BoxCollider currBoxCollider;
	private TouchScreenKeyboardType currKeyboardType;
	private bool currCheckBounds;
	
	private int currMaxChars = 10;
	private int currBoundsMaxChars = 10;
	private bool currCheckMaxChars;
	
	private bool formPassed;
	/// <summary>
	/// Set by CheckSendButton and cleared on each typing pass, so the send button is re-evaluated
	/// once after the keyboard closes instead of every frame.
	/// </summary>
	private bool lastUpdateFormChecked;
	
	void Update()
	{
		if (waiting)
		{
			return;
		}
		if (this.selectedField != null && this.touchKeyboard != null)
		{
			if (this.touchKeyboard.active)
			{
				// The coroutine sets waiting before its first yield, so the following frames
				// return early until 0.1 second has passed.
				StartCoroutine("Wait");

				if (!this.LimitsOK())
				{
					if (this.soundField != null)
					{
						AudioManager.PlaySFX(this.soundField, false);
					}
					// Trims the previous text by one character. With maxChars 5 and a previous
					// text of abcdef, the keyboard text is reset to abcde, whatever has been typed
					// since.
					this.touchKeyboard.text = this.lastbuffer.Substring(0, this.lastbuffer.Length - 1);
				}
				this.lastbuffer = this.touchKeyboard.text;
				this.selectedField.GetComponent<TextMesh>().text = this.lastbuffer;
				this.lastUpdateFormChecked = false;
			}
			else
			{
				// Keyboard closed: clear focus and settle the send button.
				CheckSendButton();
			}
			
		}
		

	}

	void CheckSendButton()
	{
		if (!lastUpdateFormChecked)
		{
			// Every field whose name is not none is validated. Because SendMessage runs
			// synchronously, the valid flags are already updated when IsAllFieldsValid reads them.
			MSGRequestFocus("none");
			if (IsAllFieldsValid())
			{
				sendButton.SendMessage("MSGEnableButton");
			}
			else
			{
				sendButton.SendMessage("MSGDisableButton");
			}
			lastUpdateFormChecked = true;
		}
	}
	
	/// <summary>
	/// Checks the text already on display from the previous pass. When limitToCollider is set, the
	/// TextMesh's right edge is compared with the collider's. When limitToMaxChars is set, the
	/// length of lastbuffer is compared with maxChars.
	/// </summary>
	private bool LimitsOK()
	{
		
		if (this.currCheckBounds)
		{
			if (this.selectedField.GetComponent<TextMesh>().renderer.bounds.max.x > this.currBoxCollider.bounds.max.x)
			{
				this.currBoundsMaxChars = this.lastbuffer.Length;
				return false;
			}
			
		}
		if (this.currCheckMaxChars)
		{
			if (this.lastbuffer.Length > this.currMaxChars)
			{
				
				return false;
			}
		}
		
		return true;
	}
	
	public void SetSavedText(string fieldName, string content)
	{
	}
	
	
	private IEnumerator Wait()
	{
		this.waiting = true;
		yield return new WaitForSeconds(0.1f);
		this.waiting = false;
	}
	
	//
	// Questions to focus on this field
	//	
	void MSGRequestFocus(object fieldName)
	{
		
		
		// The cast throws if the message argument is not a string.
		string nameRequested = (string)fieldName;
		
		foreach(GameObject obj in objectFields)
		{
	
			// Exact, case-sensitive match against the GameObject name.
			if (obj.name.Equals(nameRequested)) // Ask to focus on this field
			{
				this.selectedField = obj;
				this.selectedFieldName = obj.name;
				
				// The collider may sit on a child object; LimitsOK uses it to bound the text
				// width.
				this.currBoxCollider = obj.GetComponentInChildren<BoxCollider>();
				// Both buffers start from the field's current text, so the keyboard opens on it
				// and a rollback has a base.
				this.textBuffer = obj.GetComponent<TextMesh>().text;
				this.lastbuffer = this.textBuffer;
	
				this.currMaxChars = this.selectedField.GetComponent<FieldBehaviour>().maxChars;
				this.currKeyboardType = this.selectedField.GetComponent<FieldBehaviour>().keyboardType;
				this.currCheckBounds = this.selectedField.GetComponent<FieldBehaviour>().limitToCollider;
				this.currCheckMaxChars = this.selectedField.GetComponent<FieldBehaviour>().limitToMaxChars;
				obj.SendMessage("MSGYouHaveFocus");
				
				if (this.soundField != null)
				{
					AudioManager.PlaySFX(this.soundField, false);
				}
				
				this.OpenTouchKeyboard();
				
			}
			else // Validate all fields, A field lost its focus
			{
				// Every field other than the requested one is validated on each focus change, so
				// one request revalidates the whole form.
				this.ValidateField(obj);
			}
			
			
		}
		
	}
	
	
	/// <summary>
	/// Returns null unless the last IsAllFieldsValid call passed. If age, month or year fails to
	/// parse, the error is logged and the value is left at 0, since TryParse writes 0 on failure.
	/// </summary>
	public FieldsData GetFieldsData()
	{
		if(!formPassed)
		{
			Debug.Log("form not ok");
			return null;
		} 
		FieldsData data = new FieldsData();
		
		foreach (GameObject obj in objectFields)
		{
			FieldBehaviour behaviour = obj.GetComponent<FieldBehaviour>();
			string fieldContent = behaviour.GetComponent<TextMesh>().text;
			
			// Fields are matched on FieldBehaviour.fieldName; fields with any other name are not
			// copied.
			if (behaviour.fieldName.Equals("name"))
			{
				data.name = fieldContent;
			}
			else if(behaviour.fieldName.Equals("age"))
			{
				if(!int.TryParse(fieldContent, out data.age))
				{
					Debug.LogError("FAIL on PARSE string to int");
				}
			}
			else if(behaviour.fieldName.Equals("month"))
			{
				if(!int.TryParse(fieldContent, out data.month))
				{
					Debug.LogError("FAIL on PARSE string to int");
				}
			}
			else if(behaviour.fieldName.Equals("year"))
			{
				if(!int.TryParse(fieldContent, out data.year))
				{
					Debug.LogError("FAIL on PARSE string to int");
				}
			}
			else if(behaviour.fieldName.Equals("city"))
			{
				data.city = fieldContent;
			}
			else if(behaviour.fieldName.Equals("state"))
			{
				data.state = fieldContent;
			}
		}
		return data;
	}
	
	/// <summary>
	/// Writes numbers as decimal strings, so an unset age shows as 0, and clears fields with
	/// unmatched names. It then refocuses _01_name, which also revalidates the other fields.
	/// </summary>
	public void SetFieldsData(FieldsData data)
	{
		
		foreach (GameObject obj in objectFields)
		{
			FieldBehaviour behaviour = obj.GetComponent<FieldBehaviour>();
			string fieldContent = string.Empty;
			
			if (behaviour.fieldName.Equals("name"))
			{
				fieldContent = data.name;
			}
			if (behaviour.fieldName.Equals("age"))
			{
				fieldContent = string.Empty+data.age;
			}
			if(behaviour.fieldName.Equals("month"))
			{
				fieldContent = string.Empty+data.month;
			}
			if(behaviour.fieldName.Equals("year"))
			{
				fieldContent = string.Empty+data.year;
			}
			if(behaviour.fieldName.Equals("city"))
			{
				fieldContent = data.city;
			}
			if(behaviour.fieldName.Equals("state"))
			{
				fieldContent = data.state;
			}
			behaviour.GetComponent<TextMesh>().text = fieldContent;
		}
		this.MSGRequestFocus("_01_name");

	}
	
	//
	// Verify if the content is valid for its field name
	//
	private void ValidateField(GameObject fieldObject)
	{
		
		FormValidatorType validatorType = fieldObject.GetComponent<FieldBehaviour>().validatorType;
		string textToCheck = fieldObject.GetComponent<TextMesh>().text;
		bool validField = false;
		
		switch (validatorType)
		{
			case FormValidatorType.NONE:
				validField = true;
				break;
			case FormValidatorType.NOT_EMPTY:
				if (textToCheck.Length > 0)
				{
					validField = true;
				}
				break;
			case FormValidatorType.NUMBER_MONTH:
				// Accepts 1 to 12 inclusive; 0, 13 and text that int.Parse rejects all fail.
				validField = this.IsNumberInRange(textToCheck, 1, 12);
				break;
			case FormValidatorType.NUMBER_YEAR:
				validField = this.IsNumberInRange(textToCheck, 1912, 2012);
				break;
			case FormValidatorType.EMAIL:
				// Only checks that both characters appear somewhere; the text is also lowercased
				// in place.
				validField = textToCheck.Contains("@") && textToCheck.Contains(".");
				fieldObject.GetComponent<TextMesh>().text = textToCheck.ToLower();
				break;
			case FormValidatorType.UF_BRAZIL:
				// Needs exactly two characters and uppercases the text in place, e.g. ab becomes
				// AB and passes.
				validField = textToCheck.Length == 2;
				fieldObject.GetComponent<TextMesh>().text = textToCheck.ToUpper();
				break;
			case FormValidatorType.AGE:
				// Accepts 1 to 99 inclusive.
				validField = this.IsNumberInRange(textToCheck, 1, 99);
				break;
			default:
				validField = false;
				break;
		
		
		};
		
		
		if (validField)
		{
			fieldObject.SendMessage("MSGYouLoseYourFocusAndHaveValidData");
		}
		else
		{
			fieldObject.SendMessage("MSGYouLoseYourFocusAndHaveInvalidData");
		}
	}
	
	/// <summary>
	/// Inclusive at both ends. Non-numeric text, empty text and values beyond the int range return
	/// false instead of throwing.
	/// </summary>
	private bool IsNumberInRange(string textToCheck, int nBegin, int nEnd)
	{
		try
		{
			int textNumber = int.Parse(textToCheck);
			if ((textNumber < nBegin) || (textNumber > nEnd))
			{
				// not in range
				return false;
			}
		}
		catch (System.FormatException)
		{
			// it seems that text is not a number
			return false;
		}
		catch (System.OverflowException)
		{
			return false;
		}
		return true;
	}
	//
	// Open keyboard for the current field description
	//
	private void OpenTouchKeyboard()
	{
		// Off mobile no keyboard opens, so touchKeyboard stays null and Update never copies text.
		if (!this.isMobile) return;
		
		// Opens on the field's text with its keyboard type, autocorrection off and a single line.
		this.touchKeyboard = TouchScreenKeyboard.Open(this.textBuffer, this.currKeyboardType, false, false);
		
		
		
	}
	
	public void ClearFields()
	{
		// Refuses while the keyboard is open, because Update would copy the keyboard text back
		// into the selected field.
		if (this.touchKeyboard != null && this.touchKeyboard.active)
		{
			Debug.LogWarning("Cannot CLEAR fields while keyboard is active.");
			return;
		}
		foreach (GameObject obj in this.objectFields)
		{
			obj.GetComponent<TextMesh>().text = string.Empty;
		}
	}
	
	public bool IsAllFieldsValid()
	{
		
		// Checks every field without stopping early and stores the result in formPassed for
		// GetFieldsData.
		bool valid = true;
		
		foreach (GameObject obj in this.objectFields)
		{
			if (!obj.GetComponent<FieldBehaviour>().valid)
			{
				
				this.formPassed = false;
				valid = false;
			}
		}
		this.formPassed = valid;
		
		return valid;
	}

	public void HideKeyboard()
	{
		// Closing the keyboard lets the next Update take the CheckSendButton path.
		if (this.touchKeyboard != null && this.touchKeyboard.active)
		{
			this.touchKeyboard.active = false;
		}
	}
}
