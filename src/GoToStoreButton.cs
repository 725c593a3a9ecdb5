/*
 * Makes a tap on this object open the Store scene. The logo shows buttonDown while pressed and
 * goes back to buttonUp on release or cancel.
 */
using UnityEngine;
using TouchScript.Gestures;

public class GoToStoreButton : MonoBehaviour {

	public GameObject logo;
	public Texture buttonUp;
	public Texture buttonDown;

	public string charName;

	void Start () {
	
		// Subscribes only when a TapGesture is attached; without one, the button never reacts.
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}
	

	void Update () {
	}
	
	// Pressionando o Botão
	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch(e.State)
		{
		case Gesture.GestureState.Began:
			// Alterando a textura de fundo
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
			}
			break;
		case Gesture.GestureState.Changed:
			break;
		// Only a recognized tap loads Store; a cancelled press just restores the texture.
		case Gesture.GestureState.Recognized:

			// Alterando a textura de fundo
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			LoadScene();
			break;
		case Gesture.GestureState.Cancelled:
			if (logo != null) {
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
			}
			break;
		}
	}
	
	// Método que carrega a próxima cena
	void LoadScene () {
		Application.LoadLevel("Store");
	}

}
