/*
 * Raises triggerON while any collider other than coins or the player touches this trigger, so
 * other code can read the flag.
 */
using UnityEngine;

public class DownhillTriggerDetectorSide : MonoBehaviour {

	public GameControl gameControl ;

	private Collider triggerC;

	public bool left;
	public bool triggerON = false;
	private int count;

	// Use this for initialization
	void Start () {
		count = 0;
		gameControl = GameControl._instance;
	}

	void Update(){

	}


	void OnTriggerEnter(Collider other){
	
		if(other.gameObject.CompareTag("Coin") ||
		   other.gameObject.CompareTag("PlayerCoins") ||
		   other.gameObject.CompareTag("Player")
		   )
			return;
		
		count++;
		triggerON = true;
	} 


	void OnTriggerStay(Collider other){

		if(other.gameObject.CompareTag("Coin") ||
		   other.gameObject.CompareTag("PlayerCoins") ||
		   other.gameObject.CompareTag("Player")
		   )
			return;

		triggerON = true;
	} 



	/// <summary>
	/// Clears the flag on any exit, including ignored tags, even if another collider still
	/// overlaps. OnTriggerStay sets it again on the next physics step.
	/// </summary>
	void OnTriggerExit(Collider other){
			triggerON = false;

		
	}
}
