/*
 * Drives the runner character. Awake activates the chosen character model from chars and takes one
 * of the first two entries as the chasing enemy. Each frame, lane changes driven by the basicFsm
 * state machine are snapped into place and the enemy is moved. Collisions go through
 * CollisionTreatment, which lands, slides or damages by tag; damage goes to onTakeOne or onDie,
 * and Save restarts a run after death. Life, invincibility and enemy closeness are shared by these
 * paths and changed again by timed coroutines started and stopped by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class PlayerBehaviour : MonoBehaviour {


	/// <summary>
	/// Overwritten in Awake by the newest instance, giving static access to the player.
	/// </summary>
	public static PlayerBehaviour _instance;
	public JackPotHud jackPot;
	private GameControl gameControl;
	public PlayMakerFSM basicFsm;
	public PlayMakerFSM jumpFsm;
	public float leftLimit;
	public float rightLimit;
	[HideInInspector]
	public Animator playerAnimator;
	[HideInInspector]
	public Animator enemyAnimator;
	public float middleTrackPos;
	public float offsetTrack;
	public int maxLife;
	[HideInInspector]
	public float life;
	[HideInInspector]
	public int coinsCount;
	[HideInInspector]
	public int specialCoins;
	[HideInInspector]
	public int giftCount;
	public float blinkingTime;
	public float recoverTime;
	public HudTextBehaviour coinsHud;
	public TextMesh coinsHudCardboard;
	public GameObject pointsHud;
	public TextMesh pointsHudCardboard;
	public GameObject healthHud;
	public GameObject selectedCharacter;
	public GameObject selectedEnemy;
	//Personagens
	public GameObject[] chars;
	/// <summary>
	/// Read from the "Multiplicador" PlayerPrefs key in Awake, which stores 1 when the key reads 0.
	/// </summary>
	public int playerPointsMultiplier;
	//FX
	public Animation starFx;
	public Animation fx;
	public Animation damageFx;
	public Animation powerUpFx;
	public GameObject smokeFx;
	public GameObject magnetFx;
	public GameObject speedFx;
	public GameObject slidingFX;
	public Animator coolFx;
	[HideInInspector]
	public bool magnet;
	//stars in a row
	private bool starsInRow;
	private int starsCountinRow;
	public int starsNumberCombo;
	public float starsComboTime;
	private Vector3 middleLanePos;

	/// <summary>
	/// While true, damaging contacts are ignored; WarningLifeTime and Saving set it for a limited
	/// time.
	/// </summary>
	public bool invencible;

	//enemy
	private Vector3 enemyPos;
	private AudioGameManager audioManager;
	/// <summary>
	/// Z offsets added to the player's local z when placing the enemy: Far normally and on the
	/// kite, Close after a hit, Death once the die flag is set.
	/// </summary>
	public float enemyDistanceClose;
	public float enemyDistanceFar;
	public float enemyDistanceDeath;
	/// <summary>
	/// Set by onTakeOne when a life is lost, and cleared by RecoverLife and Save.
	/// </summary>
	public bool enemyClose;
	
	//Audio
	public AudioSource audiosrc;
	public AudioClip slidingClip;
	public AudioClip runningClip;

	private Vector3 posVect;
	public Vector3 origPos;
	public bool isOnFloor;
	public CharacterBalance playerBalance;

	[HideInInspector]
	public ApplicationController.Characters charBalance;

	public GameObject hudVRdownhill;
	public GameObject hudVRinsane;
	public SaveMeButton saveMeBtn;
	
	/// <summary>
	/// SelectChar must run before selectedCharacter is activated and its local position and
	/// Animator are read. When audio is off, only this object's AudioSource volume is set to zero.
	/// </summary>
	void Awake () {

		if (!ApplicationController.instance.GetAudioOn()){
						GetComponent<AudioSource>().volume = 0;
				}
		_instance = this;
		posVect = new Vector3();
		enemyClose = false;
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		middleLanePos = new Vector3();
		life = maxLife;
		starsCountinRow = 0;
		starsInRow = false;
		SelectChar();
		selectedCharacter.SetActive(true);
		origPos = selectedCharacter.transform.localPosition;
		playerAnimator = selectedCharacter.GetComponent<Animator>();
		fx = playerAnimator.GetComponent<Animation>();
		invencible = false;
		magnet = false;
		coinsCount = 0;
		giftCount = 0;
		specialCoins = 0;
		// Resets the time scale to 1 so the run starts at normal speed, whatever value it had
		// before.
		Time.timeScale = 1;
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first launch the multiplier is
		// stored and read back as 1.
		if (PlayerPrefs.GetInt("Multiplicador") == 0)
		{
			PlayerPrefs.SetInt("Multiplicador", 1);
		}
		playerPointsMultiplier = PlayerPrefs.GetInt("Multiplicador");
		playerAnimator.SetBool("down", false);
				
	}

	void Start() {
		if (gameControl.isDownHillMode)
			gameObject.GetComponent<CapsuleCollider>().radius = .8f;
	}

	void EndCutScene() {
		CutSceneController._instance.EndCutscene();
	}

	void Update () {
		if ( gameControl.gameEnded || gameControl.startScene ) {
			if (gameControl.cutScene) {
		
			}
		}
		// Lane snapping and enemy movement run every frame; the game-state checks above them don't
		// skip either call.
		TrackEvents();
		UpdateEnemyPos();
	}

	/// <summary>
	/// Activates only the chars entry whose CharacterBalance.character matches the stored selection
	/// and caches its Animation, Animator and balance. Every other entry is deactivated, and if
	/// several match, the last one wins.
	/// </summary>
	private void SelectChar(){
		foreach(GameObject go in chars) 
		{
			if (go.GetComponent<CharacterBalance>().character == ApplicationController.instance.GetSelectChar())
			{
				fx = go.GetComponent<Animation>();
				go.SetActive(true);
				selectedCharacter = go;
				playerAnimator = go.GetComponent<Animator>();
				charBalance = selectedCharacter.GetComponent<CharacterBalance>().character;
				playerBalance = selectedCharacter.GetComponent<CharacterBalance>();
			}
			else
			{
				go.SetActive(false);
			}
			
		}

		//enemy
		if (selectedCharacter == chars[0])
		{
			// The enemy is chars[1] when the player is chars[0], and chars[0] otherwise, so only
			// the first two entries can serve as enemy.
			selectedEnemy = chars[1];
		}else
		{
			selectedEnemy = chars[0];
		}
		
		// After unparenting, the enemy's localPosition is in world space and it no longer follows
		// the player's transform. It starts hidden, enemyDistanceFar ahead in z, with x and y at
		// zero.
		selectedEnemy.transform.parent = null;
		selectedEnemy.SetActive(false);
		enemyPos.Set(0, 0, transform.localPosition.z + enemyDistanceFar);
		selectedEnemy.transform.localPosition = enemyPos;
		enemyAnimator = selectedEnemy.GetComponent<Animator>();
	}

	/// <summary>
	/// On the kite the enemy is pinned at the far offset with no easing. While the enemy is active,
	/// the die flag places it at once; otherwise it eases toward the close or far offset at a fifth
	/// of the player's height. At 60 fps the close lerp covers about 4/60 ≈ 6.7% of the gap per
	/// frame, and the far one about 1.7%.
	/// </summary>
	private void UpdateEnemyPos() {
		if (gameControl.onKite) {
			enemyPos.Set(0, 0, transform.localPosition.z + enemyDistanceFar);
			selectedEnemy.transform.localPosition = enemyPos;
		}

		if (selectedEnemy.activeSelf)
		if (playerAnimator.GetBool("die")) {
			enemyPos.Set(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + enemyDistanceDeath);
			selectedEnemy.transform.localPosition = enemyPos;
		}else
		if (enemyClose){
			enemyPos.Set(transform.localPosition.x, transform.localPosition.y/5, transform.localPosition.z + enemyDistanceClose);
			selectedEnemy.transform.localPosition = Vector3.Lerp(selectedEnemy.transform.localPosition, enemyPos, Time.deltaTime * 4f);
		}else{
			enemyPos.Set(transform.localPosition.x, transform.localPosition.y/5, transform.localPosition.z + enemyDistanceFar);
			selectedEnemy.transform.localPosition = Vector3.Lerp(selectedEnemy.transform.localPosition, enemyPos, Time.deltaTime * 1f);
		}
	}

	/// <summary>
	/// Covers the four lane-change states. It makes a BlockDie hit during a lane change count as
	/// ordinary damage.
	/// </summary>
	private bool isChangingTrack() {
		return basicFsm.ActiveStateName == "GOING_RIGHT" ||
			   basicFsm.ActiveStateName == "GOING_LEFT" ||
			   basicFsm.ActiveStateName == "GOING_LM" ||
			   basicFsm.ActiveStateName == "GOING_RM";
	}

	public bool isJumping() {
		return jumpFsm.ActiveStateName == "JUMPING" ||
			   jumpFsm.ActiveStateName == "FALLING" ||
			   jumpFsm.ActiveStateName == "FORCE_DOWN";
	}

	/// <summary>
	/// Ends a lane change once the player is within 0.5 units of the target lane: x is snapped to
	/// the lane and "check" is sent to basicFsm. For example, with rightLimit 3, reaching x 2.6 in
	/// GOING_RIGHT snaps x to 3.
	/// </summary>
	private void TrackEvents() {
		if (basicFsm.ActiveStateName == "GOING_RIGHT") {
			if (transform.localPosition.x >= rightLimit - 0.5f) {
				posVect.Set(rightLimit, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = posVect;
				basicFsm.Fsm.Event("check");
			}
		}
		if (basicFsm.ActiveStateName == "GOING_LEFT") {
			if (transform.localPosition.x <= leftLimit + 0.5f) {
				posVect.Set(leftLimit, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = posVect;
				basicFsm.Fsm.Event("check");
			}
		}
		// GOING_LM reaches the middle from the left, so it stops at x ≥ −0.5; GOING_RM reaches it
		// from the right and stops at x ≤ 0.5.
		if (basicFsm.ActiveStateName == "GOING_LM") {
			if (transform.localPosition.x >= 0 - 0.5f) {
				middleLanePos.Set(0, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = middleLanePos;
				basicFsm.Fsm.Event("check");
			}
		}
		if (basicFsm.ActiveStateName == "GOING_RM") {
			if (transform.localPosition.x <= 0 + 0.5f) {
				middleLanePos.Set(0, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = middleLanePos;
				basicFsm.Fsm.Event("check");
			}
		}

	}

	public void ResetTriggers() {
		playerAnimator.ResetTrigger("swipe_right");
		playerAnimator.ResetTrigger("swipe_left");
		playerAnimator.ResetTrigger("jump");
		playerAnimator.ResetTrigger("down");
		playerAnimator.ResetTrigger("sliding");
	}

	private bool isAbove(Collider other) {
		// Allows 1 unit of overlap. A player bottom of 2.3 against an obstacle top of 3.0 gives
		// 3.3 ≥ 3.0, so the player counts as above.
		return GetComponent<Collider>().bounds.min.y + 1 >= other.bounds.max.y;
	}

	private bool isBehind(Collider other) {
		// True once the player's front z has reached the other collider's near z face.
		return GetComponent<Collider>().bounds.max.z >= other.bounds.min.z;
	}

	public void SetAnimation() {
		// Either direction of lane change plays the switch sound. Below, smokeFx is turned off
		// unless jumpFsm is forcing down or crawling.
		if (basicFsm.ActiveStateName == "GOING_RIGHT" || basicFsm.ActiveStateName == "GOING_LM") {
			audioManager.PlaySwitchTrack();
		}
		if (basicFsm.ActiveStateName == "GOING_LEFT" || basicFsm.ActiveStateName == "GOING_RM") {
			audioManager.PlaySwitchTrack();
		}
		if (jumpFsm.ActiveStateName == "FORCE_DOWN" || jumpFsm.ActiveStateName == "CRAWLING") {
		}
		else {
			smokeFx.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the flag on both player and enemy for a single frame, giving animator transitions a
	/// one-frame pulse; it only works when run with StartCoroutine.
	/// </summary>
	public IEnumerator SetAnimationBool(string name) {
		playerAnimator.SetBool(name, true);
		enemyAnimator.SetBool(name, true);
		yield return null;
		playerAnimator.SetBool(name, false);
		enemyAnimator.SetBool(name, false);
	}

	public IEnumerator SetAnimationBool(Animator animator, string name) {
		animator.SetBool(name, true);
		yield return null;
		animator.SetBool(name, false);
	}

	void OnCollisionEnter(Collision collision) {
		CollisionTreatment(collision);
	}

	void OnCollisionStay(Collision collision) {
		// Re-applied on every physics step while the contact lasts, so the slide stays on while
		// the player rests on a Sliding surface from above.
		if (collision.gameObject.tag == "Sliding" && isAbove(collision.collider)) {
			jumpFsm.Fsm.Event("landed");
			playerAnimator.SetBool("sliding", true);
			slidingFX.SetActive(true);
		}
		if (collision.gameObject.tag == "Floor" && isAbove(collision.collider)) {
			isOnFloor = true;
		}
	}

	/// <summary>
	/// Handles first contact by tag, in this priority: Sliding from above starts a slide; Floor,
	/// Ramp or any contact from above counts as landing; otherwise a damaging contact hurts unless
	/// invencible. Nothing here runs once the game has ended.
	/// </summary>
	private void CollisionTreatment(Collision collision) {
		if (!gameControl.gameEnded) {
			if (collision.gameObject.tag == "BlockKite" && gameControl.onKite)
				jumpFsm.SendEvent("down");
			if (collision.gameObject.tag == "Sliding" && isAbove(collision.collider)) {
				jumpFsm.Fsm.Event("sliding");
				jumpFsm.Fsm.Variables.GetFsmBool("sliding").Value = true;
				audioManager.PlayCrawl();
				slidingFX.SetActive(true);
				playerAnimator.SetBool("sliding", true);
			}else if (collision.gameObject.tag == "Floor" || isAbove(collision.collider) || collision.gameObject.tag == "Ramp") {
				jumpFsm.Fsm.Event("landed");
				playerAnimator.SetBool("sliding", false);
				audioManager.PlayRunning();
				jumpFsm.Fsm.Variables.GetFsmBool("sliding").Value = false;
				slidingFX.SetActive(false);
				playerAnimator.SetBool("jump", false);		
			}else if (DamageCollision(collision) && !invencible) {
							if (!gameControl.isDownHillMode)
							if (!isChangingTrack() && collision.gameObject.tag == "BlockDie" || life <= 1) {
								audioManager.running.Stop();
								audioManager.PlayEndShout();
								// Turns off the obstacle's collider for one second, so the same
								// contact can't fire again during the death sequence.
								StartCoroutine("DisableCollider", collision.collider);
								damageFx.Rewind();
								damageFx.Play();
								onDie();
							} else {
								if (!gameControl.isDownHillMode) {
									// When the player's front has reached the obstacle, both state
									// machines get "cancel".
									if (isBehind(collision.collider)) {
										basicFsm.Fsm.Event("cancel");
										jumpFsm.Fsm.Event("cancel");
									}
									damageFx.Rewind();
									damageFx.Play();
									onTakeOne();
								}
							}
						
									//Verificacao do Acidente do Downhill (Verifica se colidiu/Se o obstaculo ta em frente ao player="DowhillDetector")
						else {
											// Downhill path: with the detector on, a hit sets
											// gameControl.timeGame to 0; otherwise stopping and
											// restoring speed are handed to gameControl.
											if (gameControl.downhillDetectorOn) {
												gameControl.timeGame = 0;
												DamageFX();
											} else {
												DamageFX();
												gameControl.StopAfterHitOnDownhill();
												gameControl.BackSpeedAfterHitOnDownhill();
											}
										}
					}
		}
	}

	/// <summary>
	/// Shared hit feedback: replays the damage effect, ends any speed-up and its animator flag, and
	/// plays the hit sound.
	/// </summary>
	public void DamageFX(){
		damageFx.Rewind();
		damageFx.Play();
		gameControl.StopSpeedUp();
		playerAnimator.SetBool("speed", false);
		audioManager.PlayHit();
	}

	private IEnumerator DisableCollider(Collider c) {
		c.enabled = false;
		yield return new WaitForSeconds(1f);
		c.enabled = true;
	}

	void OnCollisionExit(Collision collision) {
		if (collision.gameObject.tag == "Sliding") {
			jumpFsm.Fsm.Variables.GetFsmBool("sliding").Value = false;
			playerAnimator.SetBool("sliding", false);
			slidingFX.SetActive(false);
		}	
	}

	private bool DamageCollision(Collision collision) {
		// Creep hurts unless the player is crawling; Block and BlockDie hurt only when not touched
		// from above.
		return
			(collision.gameObject.tag.Equals("Creep") && jumpFsm.ActiveStateName != "CRAWLING") ||
			(collision.gameObject.tag.Equals("Block") && !isAbove(collision.collider)) ||
			(collision.gameObject.tag.Equals("BlockDie") && !isAbove(collision.collider));
	}

	private IEnumerator ActivateCollideObject(GameObject g) {
		g.SetActive(false);
		yield return new WaitForSeconds(1f);
		g.SetActive(true);
	}

	/// <summary>
	/// After a hit, gives blinkingTime seconds of invincibility, then starts life recovery and
	/// shows the character again.
	/// </summary>
	private IEnumerator WarningLifeTime() {
		invencible = true;
		yield return new WaitForSeconds(blinkingTime);
		invencible = false;
		StartCoroutine("RecoverLife");
		damageFx.Rewind();
		damageFx.Stop();
		selectedCharacter.SetActive(true);
	}

	/// <summary>
	/// Every recoverTime seconds it adds one life and starts itself again until life reaches
	/// maxLife. With maxLife 3, life 1 and recoverTime 5, life is full 10 s after it starts.
	/// onTakeOne stops it by name, so it must be started by name.
	/// </summary>
	private IEnumerator RecoverLife() {
		yield return new WaitForSeconds(recoverTime);
		if (life < maxLife) {
			life += 1;
			enemyClose = false;
			StartCoroutine("RecoverLife");
		}
		enemyClose = false;
	}

	private IEnumerator StumbleAnim() {
		playerAnimator.SetBool("stumble", true);	
		yield return new WaitForSeconds(0.1f);
		playerAnimator.SetBool("stumble", false);
	}
	/// <summary>
	/// Waits timeToSave seconds unless time is up, then mutes effects. When saveMeCount is above 0
	/// it goes straight to saveMeBtn.NextLevel; otherwise it shows the save-me HUD and, in VR,
	/// copies the coin and point texts to the cardboard displays.
	/// </summary>
	private IEnumerator SaveHud() {
		if (!gameControl.timesup)
			yield return new WaitForSeconds(gameControl.timeToSave);

		if (ApplicationController.instance.GetAudioOn()){
						AudioGameManager._instance.MuteFX();
				}
		if (gameControl.saveMeCount > 0) {
			saveMeBtn.NextLevel();
			yield break;
		}
		GameObject.FindGameObjectWithTag("HudCamera").GetComponent<HudCameraController>().ActivateSaveMeHud();
		if(gameControl.useVirtualReality) {
						coinsHudCardboard.text = coinsHud.GetComponent<TextMesh>().text;
						pointsHudCardboard.text = pointsHud.GetComponent<TextMesh>().text;
					}
	}

	public void onDie() {
		// The else pairs with the VR check, so in downhill mode VR stops cardboard movement and
		// non-VR stops accelerometer movement; other modes skip both.
		if(gameControl.isDownHillMode)
		    if(gameControl.useVirtualReality)
				((FindObjectOfType(typeof(CardboardGameController)) as CardboardGameController)).allowCardboardMove = false;
		else 
				((FindObjectOfType(typeof(CardboardGameController)) as CardboardGameController)).allowAccelerometerMove = false;

		//Caso seja do modo vr, os eventos da camera mudam... Motivo da saida de tela de morte
		if(gameControl.useVirtualReality){
			GameObject clickerVR = Gaze.instance.gameObject;
			clickerVR.SetActive(true);
			hudVRdownhill.SetActive(false);
			hudVRinsane.SetActive(false);
		}
		
		// The state machines get "cancel" before being stopped below. The die trigger and layer 2
		// weight 1 put the animator into the death pose, which Save undoes.
		basicFsm.Fsm.Event("cancel");
		jumpFsm.Fsm.Event("cancel");
		jackPot.PlayerDead();
		audioManager.PlayEndShout();
		damageFx.Play();
		// Started by name so Save can cancel it with StopCoroutine("SaveHud") before the HUD
		// appears.
		StartCoroutine("SaveHud");
		audioManager.dinoSteps.audio.Stop();
		gameControl.EndGame();
		gameControl.StopPowerUp();
		playerAnimator.SetTrigger("die");
		playerAnimator.SetLayerWeight(2, 1);
		basicFsm.Fsm.Stop();
		jumpFsm.Fsm.Stop();
		smokeFx.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores a run after death. It unmutes effects, restarts both state machines, undoes the
	/// death animator layers and puts the player at local (0, 0, 15). Saving then gives two seconds
	/// of invincibility before refilling life.
	/// </summary>
	public void Save() {
		if (ApplicationController.instance.GetAudioOn()){
						AudioGameManager._instance.UnmuteFX();
				}

		if(gameControl.skyPlane != null)
		gameControl.skyPlane.offsetSpeedX = gameControl.tmpOffset;
		// Stops a pending SaveHud, so the save-me HUD or level change no longer follows once the
		// run has resumed.
		StopCoroutine("SaveHud");
		basicFsm.Fsm.Start();
		jumpFsm.Fsm.Start();
		playerAnimator.SetBool("die", false);
		playerAnimator.SetLayerWeight(2, 0);
		playerAnimator.SetLayerWeight(0, 1);
		playerAnimator.SetTrigger("save");
		transform.localPosition = new Vector3(0, 0, 15);

		gameControl.cutSceneController.cameraCutScene.GetComponent<Animation>().Stop();
		gameControl.cutSceneController.cameraCutScene.GetComponent<Animation>().Play("cameraSaveMe");

		enemyClose = false;
		gameControl.gameEnded = false;
		gameControl.SetNormalLevelSpeed();
		StartCoroutine("Saving");
		gameControl.StartGame();
	}

	private IEnumerator Saving() {
		invencible = true;
		yield return new WaitForSeconds(2);
		invencible = false;
		life = maxLife;
	}

	/// <summary>
	/// A hit during a speed-up only ends the speed-up and costs no life; otherwise the enemy moves
	/// close and one life is lost. With life 1 and no speed-up, life drops to 0 and onDie runs, yet
	/// WarningLifeTime and TakeOneSpeedControl still follow.
	/// </summary>
	private void onTakeOne() {
		audioManager.PlayHit();
		// Stopping recovery first keeps a running chain from overlapping the new one that
		// WarningLifeTime starts.
		StopCoroutine("RecoverLife");
		if (gameControl.speedingUp) {
			gameControl.StopSpeedUp();
		} else {
			enemyClose = true;
			life -= 1;
		}
		if (life < 1)
			onDie();
		StartCoroutine("WarningLifeTime");
		gameControl.TakeOneSpeedControl();
	}

	public void CountCoin(int coinValue, bool special, bool gift) {
		// Special and gift pickups play the power-up effect and update persistent counts through
		// ApplicationController without changing coinsCount. A gift counts only when CanSetNewEgg
		// allows it.
		if (special || gift) {
			powerUpFx.Stop();
			audioManager.PlaySpecialCoinCollect();
			powerUpFx.Play();
			if (special) {
				ApplicationController.instance.IncSpecialCoinCount();
			}
			else if (ApplicationController.CanSetNewEgg()) {
				ApplicationController.instance.GiftCollect();
				ApplicationController.instance.IncGiftCount();
				gameControl.eggCollected = true;
			}
			else ApplicationController.instance.GiftNotCollected();
			coinsHud.SetText(coinsCount);
			return;
		}
		// A coin of value 5 adds 10 coins and 4 points under doubleCoins, and otherwise 5 coins
		// and 2 points.
		if (gameControl.doubleCoins) {
			coinsCount += coinValue*2;
			gameControl.points += 4;
			audioManager.PlayDoubleCoinCollect();
		}
		else {
			coinsCount += coinValue;
			gameControl.points += 2;
			audioManager.PlayCoinCollect();
		}
		coinsHud.SetText(coinsCount);
	}

	private IEnumerator StarsInRow() {
		starsInRow = true;
		yield return new WaitForSeconds(starsComboTime);
		starsInRow = false;
	}

	/// <summary>
	/// A missing Record key reads as 0, so the first positive score becomes the record. If the
	/// FacebookController in the scene is logged in, the score is sent there too.
	/// </summary>
	public void setRecord() {
		if (PlayerPrefs.GetInt("Record") < gameControl.points) {
			ApplicationController.instance.SetGotRecord("true");
			PlayerPrefs.SetInt("Record", gameControl.points);
			//Salva o dado no facebook
			FacebookController fb = FindObjectOfType(typeof(FacebookController)) as FacebookController;
			if (fb.loggedIn)
			{
				fb.SaveScore(gameControl.points);
			}
		}
	}

}
