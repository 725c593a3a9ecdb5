/*
 * Checks the menu-side scenes: startup singletons, the main menu's prompts and navigation, the
 * sound, quality and ads settings, missions, character select, privacy consent and the loading
 * overlay. The constructor resets the Etcetera and Facebook fakes so alerts, mails and sessions
 * recorded by one test do not reach the next. Played writes a returning player's keys; tests that
 * skip it run as a fresh install, which the consent test depends on. Get returns the scene's
 * single object of a type, and TapOnly fires a tap without advancing a frame so state can be read
 * before the scene changes.
 */
using Prime31;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	public MenuTests()
	{
		EtceteraAndroid.Reset();
		Facebook.Reset();
	}

	static void Played()
	{
		// With these keys Play goes straight to character select, as the main-menu test shows.
		// Without them Play opens the privacy prompt.
		PlayerPrefs.SetInt("firstTime", 1);
		PlayerPrefs.SetString("audio", "true");
		PlayerPrefs.SetString("music", "true");
	}

	static T Get<T>() where T : Object
	{
		// FindObjectOfType gives null when none exists, and the cast passes that null through.
		return (T)Object.FindObjectOfType(typeof(T));
	}

	// The gesture's states without the frame the host command runs after them.
	static void TapOnly(string name)
	{
		TapGesture g = Commands.Find(name).GetComponent<TapGesture>();
		g.SetState(Gesture.GestureState.Began);
		g.SetState(Gesture.GestureState.Ended);
	}

	[Fact]
	public void StartUpSingletonsLiveAcrossScenes()
	{
		Played();
		Load("Loader");
		FacebookController face = Get<FacebookController>();
		BlocksManager blocks = Get<BlocksManager>();
		// Loader fills the block list before any menu loads.
		Assert.NotEmpty(blocks.blocks);
		Run("tap Start", "wait 0.1");
		ApplicationController app = ApplicationController.instance;
		Run("tap Play", "wait 0.1");
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		// After two more scene loads the same instances remain, and only one FacebookController
		// exists, so later scenes do not leave a duplicate.
		Assert.Same(app, ApplicationController.instance);
		Assert.Same(face, Get<FacebookController>());
		Assert.Single(Object.FindObjectsOfType(typeof(FacebookController)));
		Assert.Same(blocks, BlocksManager.instance);
	}

	[Fact]
	public void MainMenuAsksForReviewPlaysOnAndQuitsOnEscape()
	{
		Played();
		PlayerPrefs.SetInt("Record", 500);
		Load("MainMenu");
		// A stored record makes the menu open the rating prompt, and answering it opens the store
		// page in a web view.
		Assert.Equal("Gostou do jogo?", EtceteraAndroid.openAlert.title);
		Run("answer Avaliar");
		Assert.Contains("play.google.com", EtceteraAndroid.lastWebViewUrl);
		Run("tap Play");
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
		// Escape on the main menu quits, which the engine records in Engine.quit.
		Run("load MainMenu", "key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NavigationLoadsTheScenesTheInspectorNames()
	{
		Load("MainMenu");
		Run("tap Store");
		Assert.Equal("Store", Application.loadedLevelName);
		Run("load CharacterSelect", "tap BackIcon");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Escape on character select returns to the menu, as the back icon does.
		Run("load CharacterSelect", "key Escape", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// QuickRun passes through the Loading scene, and one short wait later GameScene is loaded.
		Run("press QuickRun");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Run("load End_Game_Skate", "click FacebookEndGame");
		Assert.Equal("leaderboard", Application.loadedLevelName);
	}

	[Fact]
	public void SoundMusicAndAdsSettingsAreReadWhereTheScriptsLook()
	{
		Played();
		Load("MainMenu");
		Assert.True(Commands.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		// The menu is reloaded after the clicks, showing the choices are stored and read when a
		// scene loads.
		Run("click SoundOff", "click MusicOff", "load MainMenu");
		Assert.False(Commands.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Run("load GameScene");
		AudioGameManager audio = Get<AudioGameManager>();
		// In the run, all three of the audio manager's sources are muted and the player's own
		// source is at volume 0.
		Assert.True(audio.bgMusic.mute && audio.hit.mute && audio.voice.mute);
		Assert.Equal(0, Get<PlayerBehaviour>().GetComponent<AudioSource>().volume);
		LevelBlocksNew blocks = Get<LevelBlocksNew>();
		// After 2 s the quality pop-up is up. Choosing low stores "false" under quality, removes
		// the pop-up, hides the sky plane and every active block's extra decoration.
		Run("wait 2", "tap LowQuality");
		Assert.Equal("false", PlayerPrefs.GetString("quality"));
		Assert.Null(GameObject.Find("QualityPopUp"));
		Assert.False(Get<GameControl>().skyPlane.gameObject.activeSelf);
		// NotEmpty keeps the loop below from passing with no blocks to check.
		Assert.NotEmpty(blocks.activeBlocks);
		foreach (Block b in blocks.activeBlocks)
		{
			Assert.False(b.extraDecoration.activeSelf);
		}
		Run("load End_Game_Skate");
		Assert.True(Get<DeathHudBehaviour>().bgMusic.mute);
		// With adsfree set, the remove-ads button is absent from the menu.
		PlayerPrefs.SetInt("adsfree", 1);
		Run("load MainMenu");
		Assert.Null(GameObject.Find("RemoveAds"));
	}

	[Fact]
	public void MissionsAndTheFormFollowWhatIsDone()
	{
		Played();
		// 301 stars complete the stars mission. GameObject.Find sees only active objects, so null
		// means the other two done markers are hidden.
		PlayerPrefs.SetInt("totalStars", 301);
		Load("MainMenu");
		Run("click Missions");
		Assert.True(Commands.Find("MissionStarsDone").activeSelf);
		Assert.Null(GameObject.Find("MissionFormDone"));
		Assert.Null(GameObject.Find("MissionFacebookDone"));
		Run("click CloseMissions", "tap FormButton");
		// An age of 12 is accepted here. Sending mails once and removes both the form and girl
		// buttons.
		Run("type Nome Ana", "click Nome", "type Idade 12", "click Idade", "click Feminino", "click AndaDeSkate", "click Enviar", "wait 0.1");
		Assert.Single(EtceteraAndroid.mails);
		Assert.Null(GameObject.Find("FormButton"));
		Assert.Null(GameObject.Find("GirlButton"));
		Facebook.instance.signIn("1", "Ana");
		// After a sign-in and connect, both the form and Facebook missions show as done.
		Run("tap FacebookConnect", "wait 1", "click Missions");
		Assert.True(Commands.Find("MissionFormDone").activeSelf);
		Assert.True(Commands.Find("MissionFacebookDone").activeSelf);
	}

	[Fact]
	public void CharacterSelectTurnsTheCarouselAndSavesTheSkate()
	{
		Played();
		PlayerPrefs.SetInt("Record", 900);
		PlayerPrefs.SetInt("totalStars", 40);
		PlayerPrefs.SetInt("specialCoin", 3);
		Load("CharacterSelect");
		// The three counters come from the Record, totalStars and specialCoin ints set above.
		Assert.Equal("900", Text("Record"));
		Assert.Equal("40", Text("Stars"));
		Assert.Equal("3", Text("Idols"));
		GameCharactersSelect select = Get<GameCharactersSelect>();
		VoiceFxManager voice = Get<VoiceFxManager>();
		Assert.Equal("StartUp", select.voices.lastPlayed.name);
		Assert.Equal("Julio", voice.voices.lastPlayed.name);
		// Right selects the girl and slides the carousel, leaving the girl at the origin and the
		// boy at (1.2, 0, 2), within 0.02.
		Run("tap Right", "wait 1");
		Assert.Equal(ApplicationController.Characters.Girl, ApplicationController.instance.GetSelectChar());
		Assert.Equal("GirlVoice", select.voices.lastPlayed.name);
		Assert.True(Vector3.Distance(new Vector3(1.2f, 0, 2), Commands.Find("Boy").transform.localPosition) < 0.02f);
		Assert.True(Vector3.Distance(Vector3.zero, Commands.Find("Girl").transform.localPosition) < 0.02f);
		// After 5 more seconds the voice manager plays a different line.
		Run("wait 5");
		Assert.Equal("Astolfo", voice.voices.lastPlayed.name);
		// Flicks turn the carousel as the arrows do.
		Run("flick left");
		Assert.Equal(ApplicationController.Characters.Boy, ApplicationController.instance.GetSelectChar());
		Run("flick right");
		Assert.Equal(ApplicationController.Characters.Girl, ApplicationController.instance.GetSelectChar());
		// The tapped skate's index is stored under skate, and its sprite shows pressed while the
		// others show released.
		Run("tap Skate2");
		Assert.Equal(2, PlayerPrefs.GetInt("skate"));
		Assert.Equal("SkateDown", Commands.Find("Skate2").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("SkateUp", Commands.Find("Skate0").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void OnAFreshInstallPlayAsksForConsentAndLoadsNothingUntilGiven()
	{
		Load("MainMenu");
		Run("tap Play");
		// Play opens the privacy alert and the scene stays on the menu.
		Assert.Equal("Política de Privacidade", EtceteraAndroid.openAlert.title);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("answer Ler política");
		Assert.Contains("policy", EtceteraAndroid.lastWebViewUrl);
		// The URL is cleared first so the assert below proves that cancelling opens the policy
		// again.
		EtceteraAndroid.lastWebViewUrl = null;
		Run("tap Play");
		EtceteraAndroid.cancelPrompt();
		Assert.Contains("policy", EtceteraAndroid.lastWebViewUrl);
		// Neither reading nor cancelling stores consent.
		Assert.False(PlayerPrefs.HasKey("Policy"));
		// Agreeing stores Policy as 1 but stays on the menu, and only the next Play loads
		// character select.
		Run("tap Play", "answer Li e Concordo");
		Assert.Equal(1, PlayerPrefs.GetInt("Policy"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("tap Play");
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingOverlayShowsOnSceneChangesButNotFromLoaderOrIntoTheRun()
	{
		Load("MainMenu");
		GameObject overlay = ApplicationController.instance.loadingPopUp;
		TapOnly("Settings");
		// The overlay turns on in the tap's own frame and goes off after the one step that loads
		// Settings_Uga.
		Assert.True(overlay.activeSelf);
		Engine.Step();
		Assert.Equal("Settings_Uga", Application.loadedLevelName);
		Assert.False(overlay.activeSelf);
		Run("load CharacterSelect");
		// Play from character select, which goes into the run, and Start from Loader both leave
		// the overlay off.
		TapOnly("Play");
		Assert.False(overlay.activeSelf);
		Run("load Loader");
		TapOnly("Start");
		Assert.False(overlay.activeSelf);
	}
}
