using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {
	
	public GameObject tutorial;
	public GameObject tutorialDownhill;
	// Use this for initialization
	void Start () {
		
		// Downhill swaps to its own tutorial. Other modes keep the scene's default.
		if(ApplicationController.instance.gameMode == ApplicationController.GameMode.Downhill)
		{
			tutorialDownhill.SetActive(true);
			tutorial.SetActive(false);
		}
		
		
		// Hides the loading popup once the tutorial scene has started.
		ApplicationController.instance.loadingPopUp.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
