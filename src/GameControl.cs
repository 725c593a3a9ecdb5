/*
 * Controls one run of the scene. Awake reads input and mode from ApplicationController, sets up
 * cameras and HUD for VR or flat screen and for downhill or standard play, and resets the run
 * flags. Start places the HUD for the screen's aspect ratio and then hides it. StartGame shows the
 * HUD and launches the self-restarting LevelTime, PointsCounter and ChangeTheme coroutines.
 * LevelTime ramps actualSpeed along speed_multiplier, while hits, speedup and boost pause that
 * ramp, change actualSpeed and later restart it. Update drives the shader-curve blend, kite flight
 * and the downhill countdown, and EndGame stops every coroutine.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {
	
	/// <summary>
	/// Public static reference assigned in Awake, so it holds whichever GameControl woke last.
	/// </summary>
	public static GameControl _instance;
	
	public float timeClock;
	public Texture[] themeBg;
	public Renderer skyRenderer;
	public Block.Theme currentTheme;
	public float minutesToChangeTheme;
	public float minutes = 1;
	public bool useVirtualReality;
	public bool  isDownHillMode;
	public float removeBlocksDistance;
	public Animation	initialAnimationController;
	public Camera 		nonVRCamera;
	private FacebookController fbController;
	public bool downhillCollide;
	public AnimationCurve 	collisionSpeedCurve;
	public AnimationCurve 	speed_multiplier_insane;
	public AnimationCurve	speed_multiplier_downhill;
	/// <summary>
	/// Chosen in Awake: speed_multiplier_downhill in downhill mode, otherwise
	/// speed_multiplier_insane. It is evaluated with ramp progress from 0 to 1.
	/// </summary>
	[HideInInspector]
	public AnimationCurve 	speed_multiplier;
	public AnimationCurve	dificulty_curve;
	public AnimationCurve 	dificulty_initial_curve;
	public float gameStartSpeed;
	public float gameMaxSpeed;
	public float actualSpeed;

	public float speedToBackAfterHit;
	private bool _downhillDetectorOn;
	/// <summary>
	/// Read-only view of the flag that StopAfterHitOnDownhill sets and BackSpeedAfterHitOnDownhill
	/// clears. While it is set, LevelTime ticks every frame and holds actualSpeed at 0.
	/// </summary>
	public bool downhillDetectorOn{
		get{ return _downhillDetectorOn;}
	}
	
	public float minutesToGetMaxSpeed;
	
	public float cyclePlus;
	
	/// <summary>
	/// Ramp progress for LevelTime. Each tick adds characterSpeed, not real seconds, and it is
	/// compared against minutesToGetMaxSpeed*60.
	/// </summary>
	[HideInInspector]
	public float timeGame;
	public Color fogColor;
	public float fogStart;
	public float fogEnd;
	
	
	public Material[] material_curved_shader;
	public Vector4 shader_curve;
	public float shader_distance;
	public bool use_shader_curve;
	public MoveOffset skyPlane; 

	public int points;
	public float secondsPerPoints;
	
	public float secondsToCanChangeCurve;
	public float changeCurveVelocity;
	
	/// <summary>
	/// Power-up durations filled by UpdateGameParameters from powerUpTimeSteps.
	/// </summary>
	private float secondsDoubleCoins;
	
	
	private float secondsSpeedup;
	public float SpeedupPower;

	private float secondsMagnet;

	public float kiteHigh;

	public int powerUpPoints;
	private float secondsKite;
	private float speedBeforeHit;

	/// <summary>
	/// Duration for each stored upgrade level. Level 0 and level 1 both use index 0, and level n
	/// above 0 uses index n-1.
	/// </summary>
	public float[] powerUpTimeSteps;
	
	public float timeToAppearPowerUp;
	[HideInInspector]
	public bool powerUpWaiting;
	
	public float timeToSave;
	public int saveMeCount;
	/// <summary>
	/// Speed saved before a speedup or boost adds its bonus, and restored when that power-up ends.
	/// </summary>
	private float normalSpeed;
	private Vector3 kitePosPlayer;
	private Vector3 kitePosCamera;
	public GameObject kitePrefab;
	
	public float boostPower;
	
	public GameObject boostLogo;
	
	[HideInInspector]
	public bool changingCurve;
	[HideInInspector]
	public bool canChangeCurve;
	
	
	[HideInInspector]
	public PlayMakerFSM gameControlFsm;
	[HideInInspector]
	public PlayerBehaviour player;
	
	[HideInInspector]
	public Vector4 newCurve;
	[HideInInspector]
	public bool speedingUp;
	[HideInInspector]
	public bool onKite;
	[HideInInspector]
	public bool fallingKite;
	[HideInInspector]
	public bool pause;
	[HideInInspector]
	public bool doubleCoins;
	
	public PowerUpHudControl	powerUpHud;
	public PowerUpHud			magnetHud;
	public PowerUpHud			kiteHud;
	public PowerUpHud			speedupHud;
	public PowerUpHud			doubleCoinsHud;
	
	public TextMesh pointsText;
	public TextMesh timeText;
	
	[HideInInspector]
	public AudioGameManager audioManager;
	[HideInInspector]
	public bool gameEnded;
	[HideInInspector]
	public bool startScene;
	[HideInInspector]
	public bool cutScene;
	public CutSceneController cutSceneController;
	
	[HideInInspector]
	public bool isMagnet;
	[HideInInspector]
	public bool kiteInvencible;
	
	public GameObject levelStar;
	
	public bool eggCollected;

	
	private float worstAspect;
	private float aspect;
	
	public GameObject leftHud;
	public GameObject rightHud;
	
	public GameObject downhillHud;
	public GameObject downhillEndGame;


	
	public float tmpOffset;
	
	private float characterSpeed;
	
	
	private bool 	boosting;
	public 	int 	boostPoints;
	
	public Camera hudCamera;
	
	public bool introAnimationEnded;
	
	private CardboardGameController	VRController;

	public int cycleCount;
	
	
	/// <summary>
	/// Downhill countdown, shown as minutes:seconds.hundredths. miliseconds counts hundredths of a
	/// second, from 100 down to 0.
	/// </summary>
	public float 	seconds;
	private float 	miliseconds;
	
	public Vector3 	cameraPositionLeft;
	public Vector3 	cameraPositionRight;
	
	public bool		timesup;
	
	private Animator gameAnimator;
	
	private Cardboard 		cardboard;
	private CardboardHead	cardboardHead;
	
	public float brakeForce;
	
	public int coinSkin;
	
	public void changeCoinSkin()
	{
		// Cycles through the values 0 to 3, so 3 becomes 0.
		coinSkin = (coinSkin + 1) % 4;
	}
	
	void Awake()
	{
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		gameAnimator = GetComponent<Animator>();
		
		// Both mode flags must be set before the branches below, which choose the HUD, the speed
		// curve and the camera setup from them.
		useVirtualReality = ApplicationController.instance.gameInput == ApplicationController.GameInput.VR;
		isDownHillMode	  = ApplicationController.instance.gameMode  == ApplicationController.GameMode.Downhill;

		_instance 		  = this;
		
		if(isDownHillMode)
		{
			rightHud.SetActive(false);
			
			// Shows the starting countdown before any ticking, with miliseconds still at 0.
			timeText.text = string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, miliseconds);
			
			speed_multiplier = speed_multiplier_downhill;
			
			if(useVirtualReality)
			{
				leftHud.SetActive(false);
			}
		
		}
		else
		{
			downhillHud.SetActive(false);
			
			speed_multiplier = speed_multiplier_insane;
			
		}
		
		
		
		VRController = FindObjectOfType(typeof(CardboardGameController)) as CardboardGameController;
		
		
		if(useVirtualReality)
		{
			
			cardboard = FindObjectOfType(typeof(Cardboard)) as Cardboard;
			
			cardboard.gameObject.SetActive(true);
			nonVRCamera.enabled = false;
			// Clearing the tag stops the flat-screen camera from counting as the MainCamera while
			// the Cardboard rig renders.
			nonVRCamera.gameObject.tag = string.Empty;
			skyPlane.renderer.enabled = false;
			VRController.allowCardboardMove = true;
			
			initialAnimationController.Play("cameraCutSceneCardBoard");
			
			cardboardHead = FindObjectOfType(typeof(CardboardHead)) as CardboardHead;
			cardboardHead.trackRotation = false;
			
			// The HUD camera draws the left half of the screen, and a child camera copying its
			// settings draws the right half, so each eye sees the HUD.
			hudCamera.rect = new Rect(0,0,0.5f,1);
			
			GameObject hudCameraStereoObj = new GameObject("hudCameraStereo");
			hudCameraStereoObj.transform.parent = hudCamera.gameObject.transform;
			hudCameraStereoObj.transform.localPosition = Vector3.zero;
			hudCameraStereoObj.transform.localEulerAngles = Vector3.zero;
			
			Camera hudCameraStereo = hudCameraStereoObj.AddComponent<Camera>();
			hudCameraStereo.clearFlags = hudCamera.clearFlags;
			hudCameraStereo.cullingMask = hudCamera.cullingMask;
			hudCameraStereo.isOrthoGraphic = hudCamera.isOrthoGraphic;
			hudCameraStereo.orthographicSize = hudCamera.orthographicSize;
			hudCameraStereo.farClipPlane = hudCamera.farClipPlane;
			hudCameraStereo.nearClipPlane = hudCamera.nearClipPlane;
			hudCameraStereo.depth = hudCamera.depth;
			hudCameraStereo.rect = new Rect(0.5f,0,0.5f,1);

			
		}
		else
		{
			
			if(isDownHillMode)
			{
				// In downhill without VR, the movement controller is parented to this object.
				VRController.transform.parent = transform;
			}
			
			initialAnimationController.Play("cameraCutScene");
			
			Screen.orientation = ScreenOrientation.Portrait;
			(FindObjectOfType(typeof(Cardboard)) as Cardboard).gameObject.SetActive(false);
			nonVRCamera.enabled = true;
			nonVRCamera.gameObject.tag = "MainCamera";
			skyPlane.renderer.enabled = true;
			VRController.allowCardboardMove = false;
			VRController.allowAccelerometerMove = true;
			(FindObjectOfType(typeof(GazeInputModule)) as GazeInputModule).enabled = false;
		}
		
		
		
		ApplicationController.instance.GiftNotCollected();
		eggCollected = false;
		levelStar.SetActive(false);
		kiteInvencible = false;
		saveMeCount = 0;
		isMagnet = false;
		cutScene = true;
		gameEnded = false;
		startScene = true;
		pause = false;
		
		// Screen.dpi is 0 when the platform cannot report it, so touch handling falls back to 150
		// DPI.
		if(Screen.dpi == 0){
			this.GetComponent<TouchScript.TouchManager>().LiveDPI = 150;
		}else{
			this.GetComponent<TouchScript.TouchManager>().LiveDPI = Screen.dpi;
		}
		this.GetComponent<TouchScript.TouchManager>().EditorDPI = 300;
		gameControlFsm = GetComponent<PlayMakerFSM>();
		
		// Needs an object tagged Player with a PlayerBehaviour. SetShaderCurve below reads player
		// effects, so this lookup must come first.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		
		gameControlFsm = GetComponent<PlayMakerFSM>();
		
		kitePosCamera = new Vector3();
		kitePosPlayer = new Vector3();
		
		SetShaderCurve(shader_curve);
		
		newCurve = new Vector4();
		
		canChangeCurve = true;
		changingCurve = false;
		speedingUp = false;
		onKite = false;
		fallingKite = false;
	
		doubleCoins = false;
		
		// Needs an object tagged AudioManager.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioGameManager>();
		
		actualSpeed = gameStartSpeed;
		timeGame = 0;
		
		Time.timeScale = 1;
		
		UpdateGameParameters();
		
		ApplicationController.instance.SetGotRecord("false");
		
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		
		ApplicationController.instance.GiftNotCollected();
		
	
	}
	
	// Use this for initialization
	void Start () 
	{

		// Uses the player found in Awake, so Start has to run after Awake.
		characterSpeed = player.selectedCharacter.GetComponent<CharacterBalance>().speed;
		// HUD offsets grow with how much wider the screen is than 9:16. For example, a 3:4
		// portrait screen has aspect 0.75, so the gap is 0.1875 and the offset is about 5.55
		// units, or about 1.39 in VR. The sky width becomes 250 + 0.1875*450 = 334.375.
		worstAspect = 9.0f/16.0f;
		aspect = (float)Screen.width/(float)Screen.height;
		
		if(useVirtualReality)
		{
			leftHud.transform.localPosition = new Vector3(-(aspect-worstAspect)*29.6f/4.0f,0,0);
			rightHud.transform.localPosition = new Vector3((aspect-worstAspect)*29.6f/4.0f,0,0);
		}
		else
		{
			leftHud.transform.localPosition = new Vector3(-(aspect-worstAspect)*29.6f,0,0);
			rightHud.transform.localPosition = new Vector3((aspect-worstAspect)*29.6f,0,0);
			
			skyPlane.transform.localScale = new Vector3(250 + (aspect - worstAspect)*450, 123,115);
		}
		
		
		// Hidden until StartGame shows them.
		rightHud.SetActive(false);
		leftHud.SetActive(false);
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Curve blending and kite flight run only during play, between the intro and the end.
		if(!gameEnded && !startScene)
		{
			if(changingCurve)
			{
				ChangeCurve();
			}
			
			if(onKite)
			{
				MoveOnKite();
			}
		}
		
		if(isDownHillMode && !pause)
		{
			if(!startScene && !gameEnded)
			{
				// The countdown borrows downward, one step at a time. With minutes=1 and
				// seconds=0, the first frame sees miliseconds<=0 and seconds<=0, so the time
				// becomes 0 minutes, 59 seconds and 100 hundredths, minus about 1.6 for a 16 ms
				// frame, and reads "00:59.98".
				if(miliseconds<=0)
				{
					if (seconds <= 0)
					{
						minutes -= 1;
						seconds = 59f;
					}
					else if(seconds >= 0)
					{
						seconds -= 1;     
					}
					
					miliseconds = 100;
				}
				
				miliseconds  -= (Time.deltaTime*100);  
		
				// Mathf.Max keeps a frame's overshoot from showing a negative value.
				timeText.text = string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, Mathf.Max(miliseconds, 0)); 	
			
				// Time is up once all three parts reach zero. EndGame stops the coroutines, and
				// the player is then killed.
				if (minutes <= 0 && seconds <= 0 && miliseconds <= 0)
				{
					timesup = true;
					EndGame();
					player.onDie();
					downhillHud.SetActive(false);
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Turning quality off hides the sky plane.
	/// </summary>
	void UpdateGameParameters()
	{
		
		if(!ApplicationController.instance.GetQualityOn())
		{
			skyPlane.gameObject.SetActive(false);
		}
		
		// For example, a stored level of 2 gives powerUpTimeSteps[1]. The level is expected not to
		// exceed powerUpTimeSteps.Length.
		if(ApplicationController.instance.GetDoubleCoinsPowerUp()>0)
		{
			secondsDoubleCoins = powerUpTimeSteps[ApplicationController.instance.GetDoubleCoinsPowerUp()-1];
		}
		else
		{
			secondsDoubleCoins = powerUpTimeSteps[0];
		}
		
		
		if(ApplicationController.instance.GetPimentaPowerUp()>0)
		{
			secondsSpeedup = powerUpTimeSteps[ApplicationController.instance.GetPimentaPowerUp()-1];
		}
		else
		{
			secondsSpeedup = powerUpTimeSteps[0];
		}
		
		
		if(ApplicationController.instance.GetMagnetPowerUp()>0)
		{
			secondsMagnet = powerUpTimeSteps[ApplicationController.instance.GetMagnetPowerUp()-1];
		}
		else
		{
			secondsMagnet = powerUpTimeSteps[0];
		}
		
		if(ApplicationController.instance.GetPterodatiloPowerUp()>0)
		{
			secondsKite = powerUpTimeSteps[ApplicationController.instance.GetPterodatiloPowerUp()-1];
		}
		else
		{
			secondsKite = powerUpTimeSteps[0];
		}
		

		// Fog values are pushed into every curved material once per scene load.
		for (int i = 0; i < material_curved_shader.Length; i++) 
		{
			material_curved_shader[i].SetColor("_FogColor", fogColor);
			material_curved_shader[i].SetFloat("_FogStart", fogStart);
			material_curved_shader[i].SetFloat("_FogEnd", fogEnd);
		}
		
		
	}

	public void StartGame()
	{
		
		// The right HUD is used only outside downhill, and in downhill VR the left HUD stays
		// hidden too.
		if(!isDownHillMode)
		{
			rightHud.SetActive(true);
		}
		
		leftHud.SetActive(true);
		
		
		if(useVirtualReality && isDownHillMode)
		{
			leftHud.SetActive(false);
		}
		
		// The coroutines are started by name so that StopCoroutine with the same string can halt
		// them later.
		StartCoroutine("LevelTime");
		StartCoroutine("PointsCounter");
		StartCoroutine("ChangeTheme");
	
	}
	public void EndGame()
	{
		// Power-ups are stopped first only outside VR.
		if(!useVirtualReality)
		{
			StopPowerUp();
		}
		
		audioManager.crawl.audio.Stop();
		
		// This ends the self-restarting loops for LevelTime, PointsCounter and ChangeTheme, along
		// with any power-up timers.
		StopAllCoroutines();
		gameEnded = true;
		kiteInvencible = false;
		
		if(skyPlane != null)
		{
			// Keeps the sky's scroll speed in tmpOffset before freezing it.
			tmpOffset = skyPlane.offsetSpeedX;
			skyPlane.offsetSpeedX= 0;
		}
		
		cutSceneController.cameraCutScene.GetComponent<Animation>().Stop();
		cutSceneController.cameraCutScene.GetComponent<Animation>().Play("cameraCutSceneEnd");
		
		
	}
	
	/// <summary>
	/// Writes the curve offset into every curved material, plus the player's damage and star effect
	/// materials, when use_shader_curve is on. Otherwise it writes a zero offset. The curve is
	/// stored in shader_curve either way, and ChangeCurve blends from that stored value.
	/// </summary>
	void SetShaderCurve(Vector4 v)
	{
		
		for (int i = 0; i < material_curved_shader.Length; i++) 
		{
		
			if(use_shader_curve)
			{
				material_curved_shader[i].SetVector("_QOffset", v);
				material_curved_shader[i].SetFloat("_Dist", shader_distance);
				player.damageFx.renderer.material.SetVector("_QOffset", v);
				player.starFx.renderer.material.SetVector("_QOffset", v);
			}
			else
			{
				material_curved_shader[i].SetVector("_QOffset", new Vector4(0,0,0,0));
			}
			
			
			
		}
		
		shader_curve = v;
	
		
	}
	
	/// <summary>
	/// shader_curve itself is left unchanged, so a later SetShaderCurve can bring the same bend
	/// back.
	/// </summary>
	public void DisableShaderCurve()
	{
		
		for (int i = 0; i < material_curved_shader.Length; i++) 
		{
			material_curved_shader[i].SetVector("_QOffset", new Vector4(0,0,0,0));
		}
	
	}
	
	void ChangeCurve()
	{
		// Each frame moves a fraction changeCurveVelocity*deltaTime of the remaining gap. For
		// example, 2 × 0.02 means 4% per frame, so the curve approaches newCurve gradually rather
		// than linearly.
		SetShaderCurve(Vector4.Lerp(shader_curve, newCurve, changeCurveVelocity*Time.deltaTime));
		
		if(shader_curve.Equals(newCurve))
		{
			changingCurve = false;
		}
		
	}
	
	
	/// <summary>
	/// Blocks new curve changes until CurveTime has waited secondsToCanChangeCurve.
	/// </summary>
	public void StartChangeCurve()
	{
		changingCurve = true;
		canChangeCurve = false;
		StartCoroutine ("CurveTime");
	}
	
	public void TakeOneSpeedControl()
	{
		// Drops the speed to 10 for the 0.7 s of TakeOneTime, which also pauses the ramp.
		speedBeforeHit = actualSpeed;
		actualSpeed = 10;
		StartCoroutine ("TakeOneTime");
	}
	
	public void PowerUpCollected()
	{
		// powerUpWaiting stays true for timeToAppearPowerUp seconds.
		powerUpWaiting = true;
		StartCoroutine("PowerUpWaiting");
	}

	#region COROUTINES
	IEnumerator PowerUpWaiting()
	{
		yield return new WaitForSeconds(timeToAppearPowerUp);
		powerUpWaiting = false;
	}
	
	
	/// <summary>
	/// One tick waits 0.07 s normally, 0.03 s during speedup or 0.008 s during boost. It then adds
	/// 1 point, or 10 while boosting, and starts itself again. A wait cannot finish before the next
	/// frame, so boost scoring is capped at the frame rate.
	/// </summary>
	IEnumerator PointsCounter()
	{
		
		if(!speedingUp && !boosting)
		{
			yield return new WaitForSeconds(0.07f);
		}
		else if(!boosting)
		{
			yield return new WaitForSeconds(0.03f);
		}
		else
		{
			yield return new WaitForSeconds(0.008f);
		}
		
		
		if(!boosting)
		{
			points+=1;
		}
		else
		{
			points+=10;
		}
		
		
		// Mirrors the score to the Facebook controller when one exists.
		if(fbController != null)
		{
			fbController.tempPoints = points;	
		}
		
		pointsText.text = points.ToString();
		StartCoroutine("PointsCounter");
	}
	
	/// <summary>
	/// One ramp step. It waits 1 s, or one frame while the downhill detector is on, then advances
	/// timeGame and recomputes actualSpeed.
	/// </summary>
	IEnumerator LevelTime()
	{
		float timeToReturnCoroutine;
		
		if(_downhillDetectorOn)
		{
			timeToReturnCoroutine = Time.deltaTime;
		}
		else
		{
			timeToReturnCoroutine = 1.0f;
		}
		
		yield return new WaitForSeconds(timeToReturnCoroutine);
		
		timeGame += characterSpeed;	
		
		// The loop stops restarting once actualSpeed reaches gameMaxSpeed. Past the ramp length,
		// ticks continue but leave the speed unchanged.
		if (actualSpeed < gameMaxSpeed)
		{
			
			if(timeGame < minutesToGetMaxSpeed*60)
			{
				if(!_downhillDetectorOn)
				{
					// For example, with start 10, max 30, 2 minutes and the curve at 0.5: 10 +
					// 20×0.5 = 20, plus cyclePlus minus brakeForce.
					actualSpeed = gameStartSpeed + (gameMaxSpeed-gameStartSpeed) * speed_multiplier.Evaluate(timeGame/(minutesToGetMaxSpeed*60)) + cyclePlus - brakeForce;
							
				}
				else
				{
					actualSpeed = 0;
				}
			
			}
			StartCoroutine("LevelTime");
		}
		
	}
	
	public void HitSomethingOnDownhill()
	{
	}
	
	public void StopAfterHitOnDownhill()
	{
		// Freezes the ramp and speed after a downhill hit, then triggers the animator's "back"
		// state. BackSpeedAfterHitOnDownhill undoes this.
		StopCoroutine("LevelTime");
		timeGame = 0;
		actualSpeed = 0;
		_downhillDetectorOn = true;
		
		player.DamageFX();
		
		gameAnimator.enabled = true;
		GetComponent<Animator>().SetTrigger("back");
	}
	
	public void BackSpeedAfterHitOnDownhill()
	{
		// Restarts the ramp from the beginning at gameStartSpeed, with the animator switched off
		// again.
		_downhillDetectorOn = false;
		
		timeGame = 0;
		actualSpeed = gameStartSpeed; 
		
		gameAnimator.enabled = false;
		
		StartCoroutine("LevelTime");
		
	}
	
	
		
	IEnumerator TakeOneTime()
	{
		// Pauses the ramp during the hit slowdown.
		StopCoroutine("LevelTime");
		
		yield return new WaitForSeconds(0.7f);
		actualSpeed = speedBeforeHit;
		// The hit sets progress back by 5 units. The recomputed speed leaves out cyclePlus and
		// brakeForce.
		timeGame = timeGame-5;
		actualSpeed = gameStartSpeed + (gameMaxSpeed-gameStartSpeed) * speed_multiplier.Evaluate(timeGame/(minutesToGetMaxSpeed*60));
		
		StartCoroutine("LevelTime");
			
	}
	
	IEnumerator CurveTime()
	{
		yield return new WaitForSeconds(secondsToCanChangeCurve);
		canChangeCurve = true;
	}
	
	
	
	public void SetNormalLevelSpeed()
	{
		// Recomputes the ramp speed with cyclePlus but without brakeForce.
		actualSpeed = gameStartSpeed + (gameMaxSpeed-gameStartSpeed) * speed_multiplier.Evaluate(timeGame/(minutesToGetMaxSpeed*60)) + cyclePlus;
	}
	
	#endregion
	
	
	#region POWER UPS
	
	/// <summary>
	/// Heals the player, then resets any current flight through StopKite before starting a fresh
	/// one. That reset also starts the 1-second invulnerability.
	/// </summary>
	public void StartKite()
	{
		
		player.playerBalance.PowerupSFX();
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		if(player.life != player.maxLife)
		{
			player.life = player.maxLife;
		}
		
		audioManager.PlayPterodactyl();
		
		StopKite();
		
		powerUpHud.AtivatePower(kiteHud,secondsKite);
		
		player.selectedCharacter.GetComponent<CharacterBalance>().SetSkatePowerUp();
		
		player.jumpFsm.Fsm.Event("fly");
		
		player.playerAnimator.SetBool("fly",true);
		
		player.playerAnimator.SetLayerWeight(1,1);
		
		// A kinematic body lets MoveOnKite set the height directly, without physics pulling the
		// player down.
		player.GetComponent<Rigidbody>().isKinematic = true;
		player.playerAnimator.SetBool("fly",true);
		
		// Restarting Kite resets the flight timer if one is already running.
		StopCoroutine("Kite");
		StartCoroutine("Kite");
		
		levelStar.SetActive(true);
		
	}
	
	
	public void StartClockPowerUp()
	{
		player.playerBalance.PowerupSFX();
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		audioManager.PlayPowerUpCollect();
		
	}
	
	
	public IEnumerator SetFlyAnimation()
	{
		
		
		// startFly stays true for exactly one frame.
		player.playerAnimator.SetBool("startFly", true);
		yield return null;
		player.playerAnimator.SetBool("startFly", false);
		
		
		
	}
	
	public void StartDoubleCoins()
	{
		player.playerBalance.PowerupSFX();
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		audioManager.PlayPowerUpCollect();
		
		powerUpHud.AtivatePower(doubleCoinsHud,secondsDoubleCoins);
		
		// Restarting DoubleCoins resets its timer if it is picked up again.
		StopCoroutine("DoubleCoins");
		StartCoroutine("DoubleCoins");
		
		
		
	}
	
	IEnumerator DoubleCoins()
	{
		doubleCoins = true;
		yield return new WaitForSeconds(secondsDoubleCoins);
		StopDoubleCoins();
	}
	
	void StopDoubleCoins()
	{
		powerUpHud.DeactivatePower(doubleCoinsHud);
		doubleCoins = false;
		
		audioManager.ResetPitch();
		
		
	}
	
	public void StartMagnet()
	{
		
		player.playerBalance.PowerupSFX();
		
		isMagnet = true;
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		player.magnetFx.SetActive(true);
		
		audioManager.PlayMagnetCollect();
		
		powerUpHud.AtivatePower(magnetHud,secondsMagnet);
		
		// Widens the player's child sphere collider to radius 25 while the magnet lasts.
		// StopMagnet sets it back to 2.
		player.GetComponentInChildren<SphereCollider>().radius = 25;
		
		StopCoroutine("Magnet");
		StartCoroutine("Magnet");
	}
	
	
	
	public void StopKite()
	{
		
		// Returns the character to its normal skate state and position, lands the jump FSM, clears
		// the kite flags and restores physics.
		player.selectedCharacter.GetComponent<CharacterBalance>().SetSkateNormal();
		
		player.selectedCharacter.transform.localPosition = player.origPos;
		
		// Gives one second of invulnerability after every kite end.
		StartCoroutine("KiteInvencible");
		
		player.playerAnimator.SetBool("fly",false);
		
		player.playerAnimator.SetLayerWeight(1,0);
		
		player.jumpFsm.Fsm.Event("land");
		
		StopCoroutine("Kite");
		
		fallingKite = false;
		onKite = false;
		
		player.playerAnimator.SetBool("fly",false);
		
		player.GetComponent<Rigidbody>().isKinematic = false;
		
		powerUpHud.DeactivatePower(kiteHud);
		
	}
	
	public void MoveOnKite()
	{
		
		// Crawling or dropping during flight ends it at once and pushes the body down with an
		// impulse.
		if(player.jumpFsm.Fsm.ActiveStateName == "CRAWLING" || player.jumpFsm.Fsm.ActiveStateName == "drop")
		{
			StopKite();
			player.GetComponent<Rigidbody>().AddForce(0,-350,0, ForceMode.Impulse);
			player.GetComponent<Rigidbody>().isKinematic = false;
			
			levelStar.SetActive(false);
			return;
		}
		
		
		
		// After secondsKite the player eases toward y=0 at 4×deltaTime per frame. The flight ends
		// when the height reaches 1 or below.
		if(fallingKite)
		{
			
			levelStar.SetActive(false);
			
			kitePosPlayer.Set(player.transform.localPosition.x,0,player.transform.localPosition.z);
			player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,new Vector3(player.transform.localPosition.x, 0.0f, player.transform.localPosition.z) , Time.deltaTime*4.0f);
	
			if(player.transform.localPosition.y<=1)
			{
				StopKite();
			}
			
		}
		else
		{
			kitePosPlayer.Set(player.transform.localPosition.x,kiteHigh,player.transform.localPosition.z);
			// While flying, the height eases toward kiteHigh at 5×deltaTime per frame.
			player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,new Vector3(player.transform.localPosition.x, kiteHigh, player.transform.localPosition.z) , Time.deltaTime*5.0f);
	
		}
		
	}
	
	
	IEnumerator KiteInvencible()
	{
		kiteInvencible = true;
		player.GetComponent<PlayerBehaviour>().invencible = true;
		yield return new WaitForSeconds(1.0f);
		kiteInvencible = false;
		player.GetComponent<PlayerBehaviour>().invencible = false;
	}
	
	IEnumerator Kite()
	{
		onKite = true;
		yield return new WaitForSeconds(secondsKite);
		// Only marks the descent. MoveOnKite performs it and calls StopKite.
		fallingKite = true;
		
	}

	IEnumerator Magnet()
	{
		yield return new WaitForSeconds(secondsMagnet);
		
		StopMagnet();
		
	}
	
	void StopMagnet()
	{
		isMagnet = false;
		player.GetComponentInChildren<SphereCollider>().radius = 2;
		powerUpHud.DeactivatePower(magnetHud);
		player.magnetFx.SetActive(false);
		
		audioManager.PlayDefaultMusic();
	
	}
	
	
	public void	StartSpeedup()
	{
		
		player.playerBalance.PowerupSFX();
		
		// Widens the camera's field of view by 12 while the speedup lasts.
		nonVRCamera.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 12;
		
		player.enemyClose = false;
		
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		player.speedFx.SetActive(true);
		
		audioManager.PlaySpeedCollect();
		
		player.playerAnimator.SetBool("speed",true);
		
		powerUpHud.AtivatePower(speedupHud,secondsSpeedup);
			
		
		// normalSpeed is saved only on the first pickup, so collecting the pickup again refreshes
		// the timer without stacking the bonus. The ramp is paused so it does not overwrite the
		// bonus; StopSpeedUp starts it again.
		if(!speedingUp)
		{
			StopCoroutine("LevelTime");
			normalSpeed = actualSpeed;
			actualSpeed = actualSpeed + SpeedupPower;
			
			
		}
			
		
		// Restarting Speedup resets the timer on a repeat pickup.
		StopCoroutine("Speedup");
		StartCoroutine("Speedup");
	
	}
	
	IEnumerator Speedup()
	{
		speedingUp = true;
		
		yield return new WaitForSeconds(secondsSpeedup);
		
		StopSpeedUp();
		
	}
	
	public void StopSpeedUp()
	{
		if(speedingUp)
		{
			speedingUp = false;
			audioManager.PlayDefaultMusic();
			audioManager.speedSoundFX.Stop();
			nonVRCamera.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 0;
			
			actualSpeed = normalSpeed;
			// After a downhill hit BackSpeedAfterHitOnDownhill starts the ramp itself.
			StopCoroutine("LevelTime");
			if(!_downhillDetectorOn)
				StartCoroutine("LevelTime");
			
			powerUpHud.DeactivatePower(speedupHud);
			
			player.speedFx.SetActive(false);
			
			player.playerAnimator.SetBool("speed",false);
			
		}
		
	}
	
	public void	StartBoost()
	{
		
		// Hides the selected enemy and pauses the ramp before boosting.
		player.powerUpFx.Stop();
		player.powerUpFx.Play();
		
		player.selectedEnemy.SetActive(false);
		
		StopCoroutine("LevelTime");
		StartCoroutine("Boost");
	 
	}
	
	IEnumerator Boost()
	{
		// After 1.5 s with the logo showing, adds boostPower and halts the player's FSMs. It then
		// waits, frame by frame, until boostPoints more points have been scored.
		boostLogo.SetActive(true);
		audioManager.thunder.PlayOneShot(audioManager.thunder.audio.clip);
		
		
		yield return new WaitForSeconds(1.5f);
		
		boosting = true;
		
		player.playerAnimator.SetLayerWeight(1,1);
		
		boostLogo.SetActive(false);
		
		normalSpeed = actualSpeed;
		actualSpeed = actualSpeed + boostPower;
		
		player.basicFsm.Fsm.Stop();
		player.jumpFsm.Fsm.Stop();
		nonVRCamera.transform.parent.GetComponent<PlayMakerFSM>().Fsm.Event("boost");
		nonVRCamera.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 10;
		
		// For example, with boostPoints 100 and 10 points per tick, the boost lasts 10 ticks.
		int boostStart = points;
		while(points < boostStart + boostPoints)
		{
			yield return null;
		}
		StopBoost();
	}
	
	
	public void StopBoost()
	{
		// Restores the saved speed, the FSMs and the camera. It uses up one stored boost and
		// restarts the ramp.
		boosting = false;
		
		player.playerAnimator.SetLayerWeight(1,0);
		
		actualSpeed = normalSpeed;
		
		audioManager.PlayDefaultMusic();	
		
		player.basicFsm.Fsm.Start();
		player.jumpFsm.Fsm.Start();
		nonVRCamera.transform.parent.GetComponent<PlayMakerFSM>().Fsm.Event("go_up");
		nonVRCamera.transform.parent.GetComponent<CameraMoveBehaviour>().incFov = 0;
		
		
		ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp() - 1);
		
		StartCoroutine("LevelTime");
		
	}
	
	
	/// <summary>
	/// Stops speedup, kite, double coins and magnet, in that order, and clears powerUpWaiting.
	/// </summary>
	public void StopPowerUp()
	{
		
		StopSpeedUp();
		StopKite();
		StopDoubleCoins();
		StopMagnet();
		
		powerUpWaiting = false;
		
	}
	
	
	#endregion
	
	
	public void ChangeBG()
	{
		// Indexes themeBg by the theme's enum value, so the array must follow the enum order.
		skyRenderer.sharedMaterial.mainTexture = themeBg[(int)currentTheme];
	}
	    
	IEnumerator ChangeTheme()
	{
		
		// Every minutesToChangeTheme minutes, advances the theme up to Beach. After Beach it wraps
		// to SkatePark and counts one cycle.
		yield return new WaitForSeconds(minutesToChangeTheme*60);
		
		Debug.Log("TIMESUP! CHANGE THEME!");
		
		if (currentTheme < Block.Theme.Beach)
		{   
			currentTheme++;
		}
		else
		{   
			cycleCount++;
			currentTheme = Block.Theme.SkatePark;
		}
		
		StartCoroutine("ChangeTheme");
	}
	
	public void DownhillCameraPositionByPlayer(float amount)
	{
		// amount 0 puts the camera at cameraPositionLeft, 1 at cameraPositionRight and 0.5 halfway
		// between. Nothing moves before the intro animation ends.
		if(introAnimationEnded)
		{
			nonVRCamera.transform.localPosition = Vector3.Lerp(cameraPositionLeft, cameraPositionRight, amount);
		}
	}
	
	
}
