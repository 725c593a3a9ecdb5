using UnityEngine;

public class HudTextBehaviour : MonoBehaviour {

	/// <summary>
	/// This field hides the inherited Component.guiText. It is set in Start, so SetText calls made
	/// before Start are ignored.
	/// </summary>
	private TextMesh guiText;

	// Use this for initialization
	void Start () {
		guiText = gameObject.GetComponent<TextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name='number'>
	/// Número passado como parâmetro
	/// </param>
	public void SetText( int number ) {
		// For example, SetText(42) shows "42".
		if (guiText != null) {
			guiText.text = string.Format("{0}", number);		
		}
	}
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name='s'>
	/// String passada como parâmetro.
	/// </param>
	public void SetText( string s ) {
		if (guiText != null) {
			guiText.text = string.Format("{0}", s);	
		}
	}
}
