// Builder of MainMenu, where the host starts: the application singleton with its loading pop-up, the menu with
// its texts, Play (consent), the menu buttons, the sound and music switches, the missions pop-up and the form.
using UnityEngine;

public static partial class Scenes
{
	[Scene("MainMenu")]
	static void MainMenu()
	{
		// Unity sets no order among a scene's Start calls; here the menu starts first, so on a fresh install
		// ApplicationController's first-run DeleteAll clears the Policy the menu has just written and the
		// first Play asks for consent.
		MainMenuController menu = Obj("MainMenuController").AddComponent<MainMenuController>();
		menu.coins = Label("Coins");
		menu.record = Label("Record");
		ApplicationController app = Obj("ApplicationController").AddComponent<ApplicationController>();
		app.loadingPopUp = Obj("LoadingPopUp", app.gameObject);
		app.loadingPopUp.AddComponent<LoadingPopUp>();
		app.minTimeToOpenEgg = 60;
		app.maxTimeToOpenEgg = 180;
		FacebookCheckObj();
		ButtonPlayMainManuBehaviour play = MenuTap<ButtonPlayMainManuBehaviour>("Play");
		play.loadSceneName = "CharacterSelect";
		play.soundPress = new AudioClip("Press");
		MenuTap<GoToStoreButton>("Store");
		MenuTap<ButtonConnectFacebookMainMenuBehaviour>("FacebookConnect");
		MenuTap<LoadSceneButton>("Settings").loadSceneName = "Settings_Uga";
		MenuTap<LoadSceneButton>("EggsFarm").loadSceneName = "EggsFarm";
		MenuTap<LoadSceneButton>("Dinoteca").loadSceneName = "Dinoteca";
		MenuTap<LoadSceneButton>("Book").loadSceneName = "Book";
		Obj("QuickRun").AddComponent<TouchScript.Gestures.PressGesture>().gameObject.AddComponent<NewGameButtonBehaviour>().loadSceneName = "Loading";
		Obj("RemoveAds").AddComponent<AdsFreeDisable>();
		AudioSource music = Obj("MenuMusic").AddComponent<AudioSource>();
		music.clip = new AudioClip("MenuTheme");
		music.gameObject.AddComponent<CheckSound>();
		MenuClick("SoundOff", () => app.SetAudio(false));
		MenuClick("SoundOn", () => app.SetAudio(true));
		MenuClick("MusicOff", () => app.SetMusic(false));
		MenuClick("MusicOn", () => app.SetMusic(true));

		MenuMissionPopUp missions = Obj("MissionPopUp").AddComponent<MenuMissionPopUp>();
		GameObject m = missions.gameObject;
		missions.btFace = Obj("MissionFacebook", m);
		missions.btForm = Obj("MissionForm", m);
		missions.btPlay = Obj("MissionStars", m);
		missions.faceChecked = Off("MissionFacebookDone", m);
		missions.formChecked = Off("MissionFormDone", m);
		missions.playChecked = Off("MissionStarsDone", m);
		m.SetActive(false);
		menu.missionHud = m;
		MenuClick("Missions", () => m.SetActive(true));
		MenuClick("CloseMissions", () => m.SetActive(false));
		menu.formSkate = SkateFormObj(null);
		MenuTap<FormButton>("FormButton").form = menu.formSkate;
		Obj("UnlockChar").AddComponent<UnlockChar>().girlBt = Obj("GirlButton");
	}
}
