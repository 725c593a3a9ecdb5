/*
 * Freezes the player for a cutscene and hands control back when it ends. Start stops the player's
 * basic and jump FSMs and hides touch input. EndCutscene shows the HUD, clears the animator flags,
 * restarts both FSMs, calls StartGame and re-enables touch through ActivatePlayer.
 */
using UnityEngine;

public class CutSceneController : MonoBehaviour {

	public static CutSceneController _instance;
	
	public GameObject touch;
	public GameObject cameraCutScene;
	
	public PlayerBehaviour player;
	public GameControl gameControl;
	public HudCameraController hud;
	public AudioGameManager audio;

	public Vector3 posCamera;
	public Vector3 rotCamera;


	private bool moving;
	public float speed;

	public MoveOffset moveOff;

	void Awake(){
		
		_instance = this;
		moving = false;

		// Needs objects tagged GameControl and Player in the scene; if either is missing, the tag
		// lookup returns null and GetComponent throws.
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();

	}



	void Start(){

		StartCutScene();

	}


	// Update is called once per frame
	void Update () {


	}

	
	public void ActivatePlayer(){

		moving = false;

		touch.SetActive(true);
		gameControl.cutScene = false;
		player.enemyClose = false;

	}




	public void StartCutScene(){
		player.basicFsm.Fsm.Stop();
		player.jumpFsm.Fsm.Stop();

		touch.SetActive(false);
	}



	public void EndCutscene(){

		hud.ActivateHud();
		player.playerAnimator.SetBool("startRun", false);
		gameControl.startScene = false;

		player.basicFsm.Fsm.Start();
		player.jumpFsm.Fsm.Start();
		player.playerAnimator.SetBool("down",false);
		player.playerAnimator.SetBool("firstAnim",false);

		gameControl.StartGame();
		ActivatePlayer();


	}


}
