/*
 * Makes a magnet pickup. When the player touches it, it adds powerUpPoints, hides itself and
 * starts the magnet effect. It appears only when forced or when no power-up is waiting. Init must
 * run first, because both handlers use the GameControl it finds.
 */
using UnityEngine;






public class MagnetBehaviour : CollectableBehaviour {

	


	GameControl gameControl;

	float tmp;
	public bool forceOn;


	void Awake()

	{

		

		

		if (Application.loadedLevelName.Contains ("Level")) {

			return;



		}

		

	}

	public override  void Init(){

		gameControl = GameObject.FindGameObjectWithTag ("GameControl").GetComponent<GameControl> ();



	

	}





	

	

	void Update()

	{



	

	}



	


	

	void OnTriggerEnter(Collider other) {

		

		if (other.gameObject.CompareTag ("Player")) {

			

			gameControl.points+= gameControl.powerUpPoints;

			gameObject.SetActive(false);

			gameControl.StartMagnet();

			

		}

	}



	/// <summary>
	/// When shown, it calls PowerUpCollected. With forceOn unset and a power-up already waiting, it
	/// stays hidden instead.
	/// </summary>
	public override void ActivateCollectable(){
				
			if(forceOn || !gameControl.powerUpWaiting)
			{
			Debug.Log("activate maget");
			gameControl.PowerUpCollected();
			gameObject.SetActive(true);
			}
			else
			{
			gameObject.SetActive(false);
			}
	


	}



}
