/*
 * Button inside a quality pop-up. Pressing plays a sound and shows the down texture. Release
 * stores the chosen quality in ApplicationController, closes the pop-up and restores the up
 * texture. Choosing the lower quality also hides the sky plane and each active block's extra
 * decoration.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class ButtonQualityPopUp : MonoBehaviour 
{
	public GameObject model;
	public Texture up;
	public Texture down;
	public AudioClip soundButton;
	public GameObject popUp;
	public bool quality;
	public LevelBlocksNew levelBlocks;
	GameControl gameControl;
	void Awake()
	{
		// In scenes whose name contains Level there is no lookup, so gameControl stays null there.
		if(Application.loadedLevelName.Contains("Level"))
		{
			 return;
		}
			gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
	}

	void Start()
	{
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}

	void Update()
	{

	}
	
	void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
        switch (e.State)
        {
            case Gesture.GestureState.Began:
                {
					if(soundButton != null)
					{
						AudioManager.PlaySFX(soundButton);
					}

                	if(down != null)
					{
						model.renderer.material.mainTexture = down;
					}
            }
                break;

        	case Gesture.GestureState.Changed:
                break;
            case Gesture.GestureState.Ended:
                {
					if(quality)
					{
						ApplicationController.instance.SetQuality(true);
					}
					else
					{
						ApplicationController.instance.SetQuality(false);
						gameControl.skyPlane.gameObject.SetActive(false);
						// Every block in activeBlocks needs extraDecoration set, since it is
						// deactivated without a null check.
						foreach (Block block in levelBlocks.activeBlocks) 
						{
							
							block.extraDecoration.SetActive(false);
						}
					}
		            // The pop-up closes for either choice.
		            popUp.SetActive(false);
		            if (up != null)
		            {
		                model.renderer.material.mainTexture = up;
		            }
                }

                break;
            // Cancelled and Failed share the same texture restore.
            case Gesture.GestureState.Cancelled:
            case Gesture.GestureState.Failed:
                if (up != null)
                {
                    model.renderer.material.mainTexture = up;
                }
                break;
            case Gesture.GestureState.Possible:
                break;
        }
	}
}
