using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

// The run's swipe input: a flick (or the VR head move) sends the player's FSMs their lane, jump and down events.
public class SwipeScript : MonoBehaviour {

	PlayerBehaviour player;
	GameControl gameControl;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		gameControl = GameObject.FindGameObjectWithTag("GameControl").GetComponent<GameControl>();
		if(GetComponent<FlickGesture>() != null)
		{
			GetComponent<FlickGesture>().StateChanged += OnFlick;
		}
	}

	void OnFlick(object sender, GestureStateChangeEventArgs e)
	{
		if(e.State != Gesture.GestureState.Recognized)
			return;
		Vector2 v = (sender as FlickGesture).ScreenFlickVector;
		if(Mathf.Abs(v.x) > Mathf.Abs(v.y))
		{
			if(v.x > 0) MoveToRight(); else MoveToLeft();
		}
		else
		{
			if(v.y > 0) Jump(); else MoveDown();
		}
	}

	public void MoveToRight(){
		Send(player.basicFsm, "swipe_right");
	}

	public void MoveToLeft(){
		Send(player.basicFsm, "swipe_left");
	}

	public void Jump(){
		Send(player.jumpFsm, "jump");
	}

	public void MoveDown(){
		Send(player.jumpFsm, "down");
	}

	// The animator trigger and the FSM event share the name. No move while the run is stopped or paused.
	void Send(PlayMakerFSM fsm, string move){
		if(gameControl.gameEnded || gameControl.startScene || Time.timeScale == 0)
			return;
		player.ResetTriggers();
		player.playerAnimator.SetTrigger(move);
		fsm.Fsm.Event(move);
	}
}
