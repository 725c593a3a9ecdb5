/*
 * Hides this button's Image whenever the Facebook session is valid, checking again every frame in
 * Update. At Start it also asks a FacebookController found in the scene to show end-game scores.
 * LoadScene loads loadSceneName.
 */
using UnityEngine;
using Prime31;
using HutongGames.PlayMaker;
using UnityEngine.UI;
public class FacebookEndGameBtn : MonoBehaviour
{
	public string loadSceneName;
	private FacebookController fbController;

	void Start()
	{
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if (FacebookBindingZalvedor.isSessionValid())
		{
			GetComponent<Image>().enabled = false;
			if (fbController != null)
			{
				fbController.ShowScoresOnEndGame();
			}
		}
	}

	void Update()
	{
		if (FacebookBindingZalvedor.isSessionValid())
		{
			GetComponent<Image>().enabled = false;
		}
	}

	public void LoadScene()
	{
		Application.LoadLevel(loadSceneName);
	}
}
