/*
 * Play button driven by a tap gesture. Pressing swaps the logo to buttonDown and plays a sound,
 * and release, cancel or failure restores buttonUp. On release, loadSceneName loads only if the
 * Policy preference key exists; otherwise a yes/no alert asks the player to accept the privacy
 * policy.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class ButtonPlayMainManuBehaviour : MonoBehaviour 
{
	public GameObject logo;
	public Texture buttonUp;
	public Texture buttonDown;
	public string loadSceneName;
	public AudioClip soundPress;

    // Use this for initialization
    void Start () 
	{
		// Without a TapGesture the button never reacts.
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}

    // Update is called once per frame
    void Update()
    {
    }

	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
    {
        switch (e.State)
        {
		case Gesture.GestureState.Began:
			{
				if(logo != null)
				{
					logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
				}

				if(soundPress != null)
				{
					AudioManager.PlaySFX(soundPress);
				}
			}
			break;
		case Gesture.GestureState.Changed:
			break;


		case Gesture.GestureState.Ended:
			{
				if(logo != null)
				{
					logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				}
                
                // HasKey checks only that the key exists, not its value.
                if (PlayerPrefs.HasKey("Policy"))
                {
                	LoadScene();
                }
                else
                {
					// This branch loads nothing, so the tap has to be repeated once the key
					// exists.
					EtceteraBindingZalvedor.showAlertYesOrNow("Política de Privacidade", 
					                                      " Como jogador você tem que concordar com nossa política de privacidade para poder jogar.", "Li e Concordo", "Ler política");
                }
			}
			break;


		case Gesture.GestureState.Cancelled:
			{
				if(logo != null)
				{
					logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				}
			}
			break;
		case Gesture.GestureState.Failed:
			{
				if(this!=null && logo != null)
				{
					logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				}
			}
			break;
		}
    }

	void LoadScene()
	{
		// timeScale is reset to 1 so the loaded scene does not start paused or slowed.
		Time.timeScale = 1;
		Application.LoadLevel(loadSceneName);
	}
}
