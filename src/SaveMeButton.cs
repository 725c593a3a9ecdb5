/*
 * Handles the panel shown after the player dies. A recognized tap on an attached TapGesture, or a
 * direct call to SaveMe, hides the panel, counts the save and revives the player. NextLevel hides
 * the panel, records the match and shows the results object.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

// The save-me offer after death: a tap continues the run once, NextLevel closes the run and shows the results.
public class SaveMeButton : MonoBehaviour {

	public GameObject screen;
	public GameObject results;

	void Start () {
		if (GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
	}

	private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == Gesture.GestureState.Recognized)
			SaveMe();
	}

	public void SaveMe()
	{
		screen.SetActive(false);
		GameControl._instance.saveMeCount++;
		ApplicationController.instance.UseSave();
		PlayerBehaviour._instance.Save();
	}

	public void NextLevel()
	{
		PlayerBehaviour player = PlayerBehaviour._instance;
		ApplicationController app = ApplicationController.instance;
		screen.SetActive(false);
		player.setRecord();
		app.SetMatchPoints(GameControl._instance.points);
		app.SetMatchCoins(player.coinsCount);
		// The coins collected this run are added to the star total that StoreItem spends as
		// currency.
		app.SetTotalStars(app.GetTotalStars() + player.coinsCount);
		PlayerPrefs.Save();
		results.SetActive(true);
	}
}
