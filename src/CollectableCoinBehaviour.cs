/*
 * Handles a collectable coin. Touching the player credits it through CountCoin and hides it. A
 * plain coin touched by the "PlayerCoins" collider is flagged and then pulled toward the player
 * each frame. Gift coins stay hidden once gameControl.eggCollected is set. Init must run before
 * Update, since it finds the GameControl and player that Update uses.
 */
using UnityEngine;

public class CollectableCoinBehaviour : CollectableBehaviour {
	
	PlayerBehaviour player;
	GameControl gameControl;
	public int coinValue;
	bool collect;
	Vector3 defaultLocalPos;
	Vector3 defaultPos;
	Vector3 flightTarget;
	public bool special;
	public bool gift;

	public float probability;

	public GameObject yellowStar;
	public GameObject redStar;
	Transform playerTransf;

	void Awake(){
		if(Application.loadedLevelName.Contains("Level"))
			return;
	}

	public override void Init () {
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl> ();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		playerTransf = player.transform;
	}

	void Start () {
		if(!gift && !special){
			redStar.SetActive(false);
			yellowStar.SetActive(true);
		}
		// The starting positions are kept so CollectCoin can put a collected coin back where it
		// began.
		defaultPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		defaultLocalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		collect = false;
	}

	void Update () {
		if(gift && gameControl.eggCollected)
			this.gameObject.SetActive(false);
		if(collect)
			GoToPlayer();
		if(!gift && !special){
			if(gameControl.doubleCoins){
				redStar.SetActive(true);
				yellowStar.SetActive(false);
			}
			else{
				redStar.SetActive(false);
				yellowStar.SetActive(true);
			}
		}
	}

	void GoToPlayer(){
		flightTarget.Set(playerTransf.position.x, playerTransf.position.y+2.0f, playerTransf.position.z);
		// Each frame the coin moves 14*deltaTime of the remaining gap, about 23% at 60 fps.
		// Without the magnet, the coin is collected after this first step.
		transform.position = Vector3.Lerp(transform.position, flightTarget, 14.0f*Time.deltaTime);
		if(!gameControl.isMagnet)
			CollectCoin();
	}

	void CollectCoin(){
		player.CountCoin(coinValue,special,gift);
		player.starFx.Stop();
		player.starFx.Play();
		collect = false;
		gameObject.SetActive(false);
		transform.position = defaultPos;
		// localPosition is set after position, so it decides where the hidden coin ends up.
		transform.localPosition = defaultLocalPos;
		if(gift){
			player.playerBalance.PowerupSFX();
			ApplicationController.instance.GiftCollect();
			gameControl.eggCollected = true;
		}
	}

	public override void ActivateCollectable () {
		// Random.value lies in [0,1], so a probability of 1 always shows the coin and 0.3 shows it
		// about 30% of the time.
		if(Random.value <= probability){
			if(gift && gameControl.eggCollected)
				gameObject.SetActive(false);
			else
				gameObject.SetActive(true);
		}
		else
			gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("PlayerCoins") && !gift && !special && gameObject.activeSelf){
			collect = true;
		}
		if(other.gameObject.CompareTag("Player")){
			if(!gift && !special){
				CollectCoin();
			}
			else{
				player.CountCoin(coinValue,special,gift);
				gameObject.SetActive(false);
			}
		}
	}
}
