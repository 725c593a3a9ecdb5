/*
 * A power-up pickup. When the Player enters its trigger, it adds powerUpPoints to the score, hides
 * itself and starts double coins. ActivateCollectable decides whether it appears: forceOn always
 * shows it, and otherwise it stays hidden while a power-up is waiting.
 */
using UnityEngine;

public class DoubleCoins : CollectableBehaviour {

	private GameControl gameControl;

	public bool forceOn;

	void Awake(){
		if(Application.loadedLevelName.Contains("Level"))
			return;


	}

	/// <summary>
	/// Must run before ActivateCollectable or any trigger, since both use gameControl.
	/// </summary>
	public override void Init(){
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			gameControl.points += gameControl.powerUpPoints;
			gameObject.SetActive(false);
			gameControl.StartDoubleCoins();
		}
	}

	public override void ActivateCollectable ()
	{
		if(forceOn){
			gameControl.PowerUpCollected();
			gameObject.SetActive(true);
		} else
		if(gameControl.powerUpWaiting){
			

			gameObject.SetActive(false);
		} else{
			gameControl.PowerUpCollected();
			gameObject.SetActive(true);
		}
	}

}
