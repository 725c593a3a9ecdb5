// GameScene's downhill and VR parts (the `mode` command picks them): the tilt and head steering values, the front
// detector that stops a downhill runner at a BlockDie, the step-back state of GameControl's animator, the downhill
// camera's positions, the gaze pointer with its circle, and the VR save-me panel in front of the rig with its gaze
// buttons (PointSendMessage to a SaveMeButton): continue, and skip, which closes the run and shows the VR way on (on
// as TouchToContinue goes, or the menu: PointChangeScene).
using System;
using UnityEngine;

public static partial class Scenes
{
	static void Modes(GameControl gc, CardboardGameController vr, HudCameraController hud, GameObject rig, GameObject cardboard)
	{
		gc.cameraPositionLeft = new Vector3(1.5f, 0, 0);
		gc.cameraPositionRight = new Vector3(-1.5f, 0, 0);
		ClipState back = gc.gameObject.AddComponent<ClipState>();
		back.trigger = "back";
		back.endEvent = "BackSpeedAfterHitOnDownhill";
		back.move = new Vector3(0, 0, -3);
		vr.accelSideSpeedAccelerometer = vr.accelSideSpeedCardBoard = 0.2f;
		vr.leftAngleLimit = vr.downAngleLimit = 45;
		vr.rightAngleLimit = vr.upAngleLimit = 315;
		vr.minAccelToTriggerRightLeft = vr.minAccelToTriggerUpDown = 400;
		GameObject p = vr.MainCharacterObject;
		// The front detector meets only downhill's obstacles (a physics layer in the scene; here it is on in downhill only).
		GameObject front = Obj("DownhillDetector", new Vector3(0, 1, 2.5f), p);
		Trigger(front, Vector3.zero, new Vector3(1.2f, 1, 2)).gameObject.AddComponent<DownhillTriggerDetector>();
		front.SetActive(ApplicationController.instance.gameMode == ApplicationController.GameMode.Downhill);
		// The side detectors clear the floor.
		vr.left.GetComponent<BoxCollider>().center = vr.right.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);

		Gaze gaze = Obj("GazePointer", cardboard.transform.GetChild(0).gameObject).AddComponent<Gaze>();
		gaze.desactiveOnStart = true;
		gaze.circle = Obj("Circle", gaze.gameObject).AddComponent<UnityEngine.UI.Image>();
		gaze.circle.fillAmount = 0;
		hud.timesupHud.AddComponent<TextMesh>().text = hud.timesupHudCardboard.AddComponent<TextMesh>().text = "Tempo esgotado!";
		GameObject panel = hud.saveMeHudCardboard;
		panel.transform.parent = rig.transform;
		panel.transform.localPosition = new Vector3(0, 0, 6);
		// SaveHud writes the VR coins and points after onDie hid the VR run HUD: they belong to this panel.
		PlayerBehaviour pb = p.GetComponent<PlayerBehaviour>();
		pb.coinsHudCardboard.transform.parent = pb.pointsHudCardboard.transform.parent = panel.transform;
		PointSendMessage resume = GazeSend("ContinueVR", panel, -2, "Salve-me", null, "SaveMe");
		SaveMeButton save = resume.gameObject.AddComponent<SaveMeButton>();
		save.screen = panel;
		save.results = Off("ResultsVR", rig);
		save.results.transform.localPosition = panel.transform.localPosition;
		GazeSend("SkipVR", panel, 2, "Pular", resume.gameObject, "NextLevel");
		GazeSend("ContinueResultsVR", save.results, 0, "Continuar", null, "LoadScene").gameObject.AddComponent<TouchToContinue>();
		PointChangeScene menu = GazeButton("MenuVR", save.results, -2, "Menu").AddComponent<PointChangeScene>();
		menu.sceneName = "MainMenu";
		menu.GetComponent<GazeTrigger>().gazedAt = menu.SetGazedAt;
		if (ApplicationController.instance.gameInput == ApplicationController.GameInput.VR)
		{
			pb.saveMeBtn = save;
		}
	}

	// A gaze button whose dwell sends message to target (itself when null).
	static PointSendMessage GazeSend(string name, GameObject panel, float x, string text, GameObject target, string message)
	{
		PointSendMessage b = GazeButton(name, panel, x, text).AddComponent<PointSendMessage>();
		b.target = target ?? b.gameObject;
		b.message = message;
		b.GetComponent<GazeTrigger>().gazedAt = b.SetGazedAt;
		return b;
	}

	static GameObject GazeButton(string name, GameObject panel, float x, string text)
	{
		GameObject b = Label(name, panel, text).gameObject;
		b.transform.localPosition = new Vector3(x, 0, 0);
		b.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 0.2f);
		b.AddComponent<GazeTrigger>();
		return b;
	}
}

// Scene data playing an EventTrigger: the gaze's pointer enter and exit call what the inspector wired.
public class GazeTrigger : MonoBehaviour
{
	public Action<bool> gazedAt;

	void OnPointerEnter()
	{
		gazedAt(true);
	}

	void OnPointerExit()
	{
		gazedAt(false);
	}
}

// Scene data playing a state of an animator controller (GameControl's step-back, the music's fade-out): its trigger runs
// the state's clip, which moves this object over its length to its place in the scene plus move (GameControl's carries
// VRController and the runner under it in downhill) and ends with the event endEvent. It plays after the scripts' Update,
// as an Animator does.
public class ClipState : MonoBehaviour
{
	public string trigger, endEvent;
	public float length = 1;
	public Vector3 move;
	Vector3 home, from;
	float end = float.MaxValue;

	void Start()
	{
		home = transform.localPosition;
	}

	void LateUpdate()
	{
		Animator a = GetComponent<Animator>();
		if (a.IsTriggerSet(trigger))
		{
			a.ResetTrigger(trigger);
			end = Time.time + length;
			from = transform.localPosition;
		}
		if (a.enabled && Time.time >= end)
		{
			end = float.MaxValue;
			SendMessage(endEvent);
		}
		else if (a.enabled && end < float.MaxValue)
		{
			transform.localPosition = Vector3.Lerp(from, home + move, 1 - (end - Time.time) / length);
		}
	}
}
