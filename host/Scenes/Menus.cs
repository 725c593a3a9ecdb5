// Builders of the other menu scenes: Loader (the first scene: the block pool and Facebook, kept across scenes, and
// Start), Loading (on to the run, with the tutorial) and CharacterSelect (the character carousel, the skates, Play
// and Back); helpers for tap and UI buttons.
using TouchScript.Gestures;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The block pool is registered before BlocksManager is added; tapping Start loads MainMenu.
	/// </summary>
	[Scene("Loader")]
	static void Loader()
	{
		RegisterBlocks();
		Obj("BlocksManager").AddComponent<BlocksManager>();
		FacebookCheckObj();
		MenuTap<LoadSceneButton>("Start").loadSceneName = "MainMenu";
	}

	[Scene("Loading")]
	static void Loading()
	{
		// Loading goes on to GameScene and holds the run tutorial and the downhill one.
		Obj("Loading").AddComponent<loadScene>().loadSceneName = "GameScene";
		TutorialBehaviour tutorial = Obj("Tutorial").AddComponent<TutorialBehaviour>();
		tutorial.tutorial = Obj("TutorialRun", tutorial.gameObject);
		tutorial.tutorialDownhill = Off("TutorialDownhill", tutorial.gameObject);
	}

	[Scene("CharacterSelect")]
	static void CharacterSelect()
	{
		FacebookCheckObj();
		// Two selectable characters, Boy and Girl, each with locked, unlocked and defocus children
		// and one voice clip.
		GameCharAtMenu[] chars = { MenuChar("Boy", ApplicationController.Characters.Boy), MenuChar("Girl", ApplicationController.Characters.Girl) };
		GameCharactersSelect select = Obj("CharactersSelect").AddComponent<GameCharactersSelect>();
		select.chars = chars;
		select.record = Label("Record");
		select.starsCount = Label("Stars");
		select.specialCount = Label("Idols");
		select.voices = select.gameObject.AddComponent<AudioSource>();
		select.startUpSoundFx = new AudioClip("StartUp");
		ChangeCharButton right = MenuTap<ChangeCharButton>("Right");
		// Only the right button sets right; the left one keeps its default.
		right.right = true;
		right.charactersSelect = select;
		ChangeCharButton left = MenuTap<ChangeCharButton>("Left");
		left.charactersSelect = select;
		SwipeScriptPlayers swipe = Obj("Carousel").AddComponent<SwipeScriptPlayers>();
		// A flick on the carousel reaches its FlickGesture; the swipe holds both change buttons.
		swipe.gameObject.AddComponent<FlickGesture>();
		swipe.changeCharBtnRight = right;
		swipe.changeCharBtnLeft = left;
		VoiceFxManager voice = Obj("VoiceFx").AddComponent<VoiceFxManager>();
		voice.voices = voice.gameObject.AddComponent<AudioSource>();
		voice.julioSoundFx = new[] { new AudioClip("Julio") };
		voice.astolfoSoundFx = new[] { new AudioClip("Astolfo") };
		voice.alipioSoundFx = new[] { new AudioClip("Alipio") };
		voice.lilicaSoundFx = new[] { new AudioClip("Lilica") };
		voice.joaoSoundFx = new[] { new AudioClip("Joao") };
		// Three skate buttons numbered 0 to 2, each given a sound and up and down sprites.
		for (int i = 0; i < 3; i++)
		{
			SelectSkateButton skate = MenuTap<SelectSkateButton>("Skate" + i);
			skate.skateNumber = i;
			skate.sound = new AudioClip("Skate");
			skate.up = new Sprite("SkateUp");
			skate.down = new Sprite("SkateDown");
			skate.buttonRender = skate.gameObject.AddComponent<SpriteRenderer>();
		}
		MenuTap<LoadSceneButton>("Play").loadSceneName = "GameScene";
		GameObject back = Obj("Back");
		// Back has no gesture of its own; its BackIcon child takes the tap and sends LoadScene up
		// to Back's LoadSceneButton, which goes to MainMenu.
		back.AddComponent<LoadSceneButton>().loadSceneName = "MainMenu";
		ButtonSendMessage icon = MenuTap<ButtonSendMessage>("BackIcon", back);
		icon.buttonMesh = icon.gameObject.AddComponent<MeshRenderer>();
		icon.buttonUp = new Texture("BackUp");
		icon.buttonDown = new Texture("BackDown");
		icon.messageToSend = "LoadScene";
		Obj("Escape").AddComponent<GoBackOnEscape>();
	}

	// The run's quality pop-up (ButtonQualityPopUp: HighQuality, LowQuality), placed by GameScene's builder.
	public static GameObject QualityPopUp(LevelBlocksNew blocks)
	{
		GameObject popUp = Obj("QualityPopUp");
		// High quality comes first; each button knows its pop-up and the level blocks.
		foreach (bool high in new[] { true, false })
		{
			ButtonQualityPopUp b = MenuTap<ButtonQualityPopUp>(high ? "HighQuality" : "LowQuality", popUp);
			b.quality = high;
			b.popUp = popUp;
			b.levelBlocks = blocks;
		}
		return popUp;
	}

	static GameCharAtMenu MenuChar(string name, ApplicationController.Characters who)
	{
		GameCharAtMenu c = Obj(name).AddComponent<GameCharAtMenu>();
		c.character = who;
		c.lockedObj = Obj(name + "Locked", c.gameObject);
		c.unlockedObj = Obj(name + "Unlocked", c.gameObject);
		c.defocus = Obj(name + "Defocus", c.gameObject);
		c.menuVoiceFX = new[] { new AudioClip(name + "Voice") };
		return c;
	}

	/// <summary>
	/// With no parent the object is made at the root; the TapGesture is added before the component.
	/// </summary>
	static T MenuTap<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject o = Obj(name, parent);
		o.AddComponent<TapGesture>();
		return o.AddComponent<T>();
	}

	static void MenuClick(string name, System.Action click)
	{
		// The click command invokes this listener through the Button.
		Obj(name).AddComponent<UnityEngine.UI.Button>().onClick.AddListener(click);
	}
}
