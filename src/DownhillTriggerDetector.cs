/*
 * Calls GameControl's StopAfterHitOnDownhill when a BlockDie collider enters this trigger, and
 * also on each physics step it stays while downhillDetectorOn is false.
 */
using UnityEngine;

public class DownhillTriggerDetector : MonoBehaviour {

	public GameControl gameControl ;

	// Use this for initialization
	void Start () {
		gameControl = FindObjectOfType(typeof(GameControl)) as GameControl;
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("BlockDie")){
			gameControl.StopAfterHitOnDownhill();
		}
	} 
	void OnTriggerStay(Collider other){
		if(other.gameObject.CompareTag("BlockDie") && !gameControl.downhillDetectorOn){
			gameControl.StopAfterHitOnDownhill();
		}
	} 
	void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("BlockDie")){
		}
	} 
}
