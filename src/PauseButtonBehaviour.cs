/*
 * Pause freezes time, stops both player state machines, makes the rigidbody kinematic and swaps
 * the HUD for the pause screen, saving timeGame and changingCurve so Unpause can restore them.
 * Resuming goes through PauseCounter: a press while paused starts its countdown, which calls
 * Unpause when done. Escape pauses a running game and loads MainMenu when paused, and losing focus
 * also pauses.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class PauseButtonBehaviour : MonoBehaviour {

	[HideInInspector]
	public bool changingCurve;
	private GameControl gameControl;
	private PlayerBehaviour player;
	
	
	public PauseCounter pauseC;
	
	public float tmp;
	public GameObject blackAlpha;
	public GameObject pauseHud; 
	public AudioLowPassFilter musicFilter;
	public bool hudButton;
	
	public GameObject pausedGameObject;
	
	public TextMesh record;
	public TextMesh recordShadow;

	private JackPotHud jackPotHud;
	
	public HudCameraController hud;
	
	
	private void Awake()
	{
		jackPotHud = FindObjectOfType(typeof(JackPotHud)) as JackPotHud;
		
		player = (GameObject.FindGameObjectWithTag("Player")).GetComponent<PlayerBehaviour>();
		gameControl = (GameObject.FindGameObjectWithTag("GameControl")).GetComponent<GameControl>();
		
	}
	
	void Start () {
		
		// The HUD instance hides the pause overlay and counter at startup; the other instance only
		// fills in the record text.
		if(hudButton)
		{
			blackAlpha.SetActive(false); 
			pausedGameObject.SetActive(false);
			pauseC.gameObject.SetActive(false);
			musicFilter.enabled = false;

		}else
		{
			record.text = ApplicationController.instance.GetRecord().ToString();
			recordShadow.text = record.text;
			musicFilter.enabled = false;
		}
		
		if (GetComponent<PressGesture>() != null)
        {
            GetComponent<PressGesture>().StateChanged += onPress;
        }
	
	}
	
	void Update () {
		
		// Time.timeScale doubles as the pause flag: 1 means running, 0 means paused.
		if(Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1  && !gameControl.gameEnded && !gameControl.startScene)
		{
			PauseGame();
		}else if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 0 && !gameControl.gameEnded && !gameControl.startScene)
		{
			
			 Application.LoadLevel("MainMenu");
		}
		
		}
		
    private void OnApplicationFocus(bool focusStatus) {
        // Losing focus pauses the game, except in virtual reality mode or when already paused.
        if(focusStatus == false && !gameControl.useVirtualReality && Time.timeScale != 0) {
            Pause();
        }
    }

  
    private void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
    {

		if(gestureStateChangeEventArgs.State == Gesture.GestureState.Ended){
			 AudioGameManager._instance.MuteFX();
			 PauseGame();
		}
    }
	
	void PauseGame()
	{
	   
		// While paused, a press toggles between the pause screen and the resume countdown, which
		// restarts at 3.
		if(Time.timeScale != 0) {
			Pause();
		}else
		{
				if(pauseC.gameObject.activeSelf)
				{
					pauseHud.SetActive(false);
					pausedGameObject.SetActive(true);
					pauseC.gameObject.SetActive(false);
				}else
				{
					
					
				   pausedGameObject.SetActive(false);
				   pauseC.gameObject.SetActive(true);
				   pauseHud.SetActive(true);
				   pauseC.number.text = "3";
				   pauseC.startCount();
			   }
			   
			
			
		}	
		
		
	}
	
	public void Pause()
	{
		if(!gameControl.gameEnded && !gameControl.startScene)
		{
			// An active jackpot draw's display is hidden here and shown again in Unpause.
			if (jackPotHud.sorteando)
			{
				jackPotHud.obj.SetActive(false);
			}
			
			gameControl.audioManager.MuteFX();
			
			
			
			musicFilter.enabled = true;
			pauseHud.SetActive(false);  
			if(hud.pointsHud.activeSelf) hud.pointsHud.SetActive(false);
			if(hud.coinsHud.activeSelf) hud.coinsHud.SetActive(false);
			
			pausedGameObject.SetActive(true);
			blackAlpha.SetActive(true);
			
			// timeGame is saved before freezing and written back in Unpause.
			tmp = gameControl.timeGame;
			
			Time.timeScale = 0;
			player.basicFsm.Fsm.Stop();
			player.jumpFsm.Fsm.Stop();
			// The curve flag is stashed and cleared so curve changes stop while paused.
			changingCurve = gameControl.changingCurve;
			
			gameControl.changingCurve = false;	
			
			player.rigidbody.isKinematic = true;
			player.rigidbody.Sleep();
		}
		
	}
	
	public void Unpause()
	{
		if(!gameControl.gameEnded && !gameControl.startScene)
		{
			if(ApplicationController.instance.GetAudioOn()) gameControl.audioManager.UnmuteFX();
			
			if(jackPotHud.sorteando)
			{
				jackPotHud.obj.SetActive(true);
			}
			
			musicFilter.enabled = false;
			pauseHud.SetActive(true);
			blackAlpha.SetActive(false); 
			pauseC.gameObject.SetActive(false);
			hud.pointsHud.SetActive(true);
			hud.coinsHud.SetActive(true);
			
			
			// Each player state machine goes back to its previous state and restarts, after Pause
			// stopped it.
			player.basicFsm.Fsm.GotoPreviousState();
			player.basicFsm.Fsm.Start();
			player.jumpFsm.Fsm.GotoPreviousState();
			player.jumpFsm.Fsm.Start();
			
			gameControl.changingCurve = changingCurve;		
			
			// The rigidbody stays kinematic while onKite is set.
			if (!gameControl.onKite)
			   player.rigidbody.isKinematic = false;
			   
			player.rigidbody.WakeUp();
			gameControl.timeGame = tmp;
			
			// timeScale is restored last, after all other state is back.
			Time.timeScale = 1;
		}
	}
	
}
