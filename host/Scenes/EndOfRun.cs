// The end of a run in GameScene: the save-me screen's buttons (continue, skip, video), the way on (touch to
// continue; the results are End_Game_Skate's), and the pause button, pause menu and 3-2-1 countdown; and
// NewHighscore, which TouchToContinue loads after a record, with its way on to End_Game_Skate.
using TouchScript.Gestures;
using UnityEngine;

public static partial class Scenes
{
	[Scene("NewHighscore")]
	static void NewHighscore()
	{
		GestureLabel<TapGesture>("Continue", null, "Continuar").AddComponent<LoadSceneButton>().loadSceneName = "End_Game_Skate";
	}

	static void EndOfRun(PlayerBehaviour pb, HudCameraController hud, AudioGameManager am)
	{
		GameObject hudCam = hud.gameObject;
		SaveMeButton save = pb.saveMeBtn = GestureLabel<TapGesture>("Continue", hud.saveMeHud, "Salve-me").AddComponent<SaveMeButton>();
		save.screen = hud.saveMeHud;
		GestureLabel<TapGesture>("Skip", hud.saveMeHud, "Pular").AddComponent<NextLevelEscape>().saveme = save;
		GestureLabel<TapGesture>("Video", hud.saveMeHud, "Ver vídeo").AddComponent<VideoTap>().saveme = save;

		save.results = Off("Results", hudCam);
		GestureLabel<TapGesture>("TouchToContinue", save.results, "Toque para continuar").AddComponent<TouchToContinue>();

		// Pause: the HUD's button (hudButton), and the pause menu's resume button showing the record;
		// both toggle through PauseGame, Escape included.
		PauseCounter counter = Off("Countdown", hudCam).AddComponent<PauseCounter>();
		counter.number = Label("Count", counter.gameObject);
		counter.numberShadow = Label("CountShadow", counter.gameObject);
		GameObject menu = Off("Paused", hudCam), black = Off("BlackAlpha", hudCam);
		AudioLowPassFilter filter = am.bgMusic.gameObject.AddComponent<AudioLowPassFilter>();
		System.Func<GameObject, bool, PauseButtonBehaviour> pauser = (o, hudButton) =>
		{
			o.AddComponent<PressGesture>();
			PauseButtonBehaviour p = o.AddComponent<PauseButtonBehaviour>();
			p.hud = hud;
			p.pauseC = counter;
			p.pauseHud = hud.pauseHud;
			p.pausedGameObject = menu;
			p.blackAlpha = black;
			p.musicFilter = filter;
			p.hudButton = hudButton;
			return p;
		};
		counter.pauseButton = pauser(hud.pauseHud, true);
		PauseButtonBehaviour resume = pauser(GestureLabel<PressGesture>("Resume", menu, "Continuar"), false);
		resume.record = Label("Record", menu);
		resume.recordShadow = Label("RecordShadow", menu);
	}

	static GameObject GestureLabel<T>(string name, GameObject parent, string text) where T : Gesture
	{
		GameObject o = Label(name, parent, text).gameObject;
		o.AddComponent<T>();
		return o;
	}
}
