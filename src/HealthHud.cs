/*
 * Each frame, eases a life bar's vertical scale and an opponent marker's height toward values
 * derived from the player's life fraction. The PlayerBehaviour and GameControl it uses are found
 * by tag at start.
 */
using UnityEngine;


public class HealthHud : MonoBehaviour {
	
	public GameObject life;
	public GameObject opponent;
	
	private GameControl gameControl;
	private PlayerBehaviour player;

	private Vector3 lifeScale;
	private Vector3 opponentPos;
	
	// Use this for initialization
	void Start () {
		
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		lifeScale = new Vector3();
		opponentPos = new Vector3(opponent.transform.localPosition.x, opponent.transform.localPosition.y, opponent.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateLife();
	}
	
	public void UpdateLife() {
		
		// The fill target is 1 minus life/maxLife, and the marker's target y is that value times
		// 0.71. At life 30 of 100, the bar aims for a y scale of 0.7 and the marker for y 0.497.
		// Lerp by deltaTime × 3 closes part of the gap each frame, so both glide rather than jump.
		lifeScale.Set(1, 1-(player.life/player.maxLife), 1); 
		life.transform.localScale = Vector3.Lerp(life.transform.localScale, lifeScale, Time.deltaTime * 3);
		
		opponentPos.Set(opponent.transform.localPosition.x, (1-(player.life/player.maxLife)) * 0.71f, opponent.transform.localPosition.z);
		opponent.transform.localPosition = Vector3.Lerp(opponent.transform.localPosition, opponentPos, Time.deltaTime * 3);
	}
}
