/*
 * Makes a tap-driven button that loads a named scene. Its Start subscribes to the TapGesture's
 * state changes, when that component is present. Began swaps the logo to the pressed texture and
 * plays a sound. Ended restores it, punches the scale and calls LoadScene, while Cancelled and
 * Failed only restore the texture. LoadScene shows the loading popup unless the current scene is
 * "Loader" or the target is "GameScene". It also resets timeScale before loading.
 */
using UnityEngine;


using TouchScript.Gestures;





public class LoadSceneButton : MonoBehaviour {



	public GameObject logo;

	public Texture buttonUp;

	public Texture buttonDown;
	
	public string loadSceneName;

	public AudioClip soundPress;



	void Start () {

		if(GetComponent<TapGesture>() != null)

			GetComponent<TapGesture>().StateChanged += this.OnStateChanged;



	}

	



	void Update () {



	

	}











	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)

	{

		switch (e.State)

		{

		case Gesture.GestureState.Began:

			if(logo != null)

			{

			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;

			}

			if(soundPress != null)

			{

			AudioManager.PlaySFX(soundPress,false);

			}

			break;

		case Gesture.GestureState.Changed:

			break;

		case Gesture.GestureState.Ended:

			if(logo != null)

			{

			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;

			}

				iTween.PunchScale(gameObject, -Vector3.one,0.5f);

				LoadScene();



			break;

		case Gesture.GestureState.Cancelled:

				
			if(logo != null)

			{

				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;

			}

			break;

		case Gesture.GestureState.Failed:

			// In Unity, Equals(null) is true for a destroyed component. This check skips touching
			// the logo once the button is gone.
			if(!this.Equals(null) && logo != null)

			{

			logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;

			}

			break;


		}

	}



	public void LoadScene()

	{

		if(!Application.loadedLevelName.Equals("Loader") && !loadSceneName.Equals("GameScene"))

			ApplicationController.instance.ShowLoading();

		// This puts the time scale back to normal so that a paused scene does not carry its frozen
		// time scale into the next scene.
		Time.timeScale = 1;

		Application.LoadLevel(loadSceneName);


	}




	

}
