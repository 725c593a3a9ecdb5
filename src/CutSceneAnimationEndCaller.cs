/*
 * Ends an intro cutscene in two variants, each started by one of the two public methods and run
 * after a short delay through Invoke. Both variants set GameControl's introAnimationEnded flag.
 * The cardboard variant also sets the player headless and recenters the SDK. It then moves the
 * Cardboard rig under cardboardParentTarget at finalLocalPosition and turns on head rotation
 * tracking.
 */
using UnityEngine;


public class CutSceneAnimationEndCaller : MonoBehaviour {

	public GameObject cardboardParentTarget;
	public Vector3 finalLocalPosition;


	private Cardboard cardboard;
	private GameControl gameControl;

	public GameObject[] playersMesh;

	
	private void Awake() {
		gameControl = FindObjectOfType(typeof(GameControl)) as GameControl;


	}
	
	public void CutsceneCardboardEnded() {
		// Invoke waits the last frame's deltaTime, e.g. about 0.016 s at 60 fps, so the handler
		// runs roughly one frame later.
		Invoke("CutsceneCardboardEndedNextFrame", Time.deltaTime);
	}

	public void CutsceneEnded() {
		Invoke("CutsceneEndedNextFrame", Time.deltaTime);
	}
	
	private void CutsceneCardboardEndedNextFrame() {
		Debug.Log("end animation");
		
		gameControl.player.playerBalance.SetHeadless();
		Cardboard.SDK.Recenter();
		
		// Only gameControl is cached in Awake; the Cardboard and CardboardHead lookups happen
		// here, at cutscene end.
		cardboard = FindObjectOfType(typeof(Cardboard)) as Cardboard;
		cardboard.gameObject.transform.parent = cardboardParentTarget.transform;
		cardboard.transform.localPosition = finalLocalPosition;

		CardboardHead cardHead = FindObjectOfType(typeof(CardboardHead)) as CardboardHead;
		cardHead.trackRotation = true;

		gameControl.introAnimationEnded = true;
	}


	private void CutsceneEndedNextFrame() {
		Debug.Log("end animation");
		
		gameControl.introAnimationEnded = true;
	}
	
	



}
