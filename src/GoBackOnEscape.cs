/*
 * On Escape, loads the scene named by levelToLoad, or quits the application when quitApp is set.
 */
using UnityEngine;

public class GoBackOnEscape : MonoBehaviour
{
	public string levelToLoad = "MainMenu";
	public bool quitApp;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		// Loads a new level
		if(Input.GetKeyDown(KeyCode.Escape) && !quitApp)
		{
			Application.LoadLevel(levelToLoad);
		}
		else if (Input.GetKeyDown (KeyCode.Escape) && quitApp) {
			Application.Quit();
		}
	}
}
