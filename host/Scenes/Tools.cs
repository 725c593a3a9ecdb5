// Builders of the scenes of the debug tools, the touch demo objects and the scenery helpers: Tools (the hack buttons,
// the FPS meter and the level timer), LolipopPresent (the hack's gift scene), LevelTest (a block test scene: its block
// goes to GameScene), TouchDemo (TouchScript's demo cubes and buttons) and Scenery (offsets, spinners, timers, tweens).
using TouchScript.Gestures;
using UnityEngine;

// Host-side: writes its object's position, scale, turn and colour into its TextMesh each frame, so `show` prints them.
public class Readout : MonoBehaviour
{
	void LateUpdate()
	{
		// Only objects with a renderer add colour and texture offset to the readout.
		Material m = renderer != null ? renderer.sharedMaterial : null;
		// Running in LateUpdate means the readout reflects moves made in this frame's Update
		// calls.
		GetComponent<TextMesh>().text = "at " + transform.position + " scale " + transform.localScale + " turn " + transform.eulerAngles + (m != null ? " " + m.color + " offset " + m.mainTextureOffset : "");
	}
}

public static partial class Scenes
{
	[Scene("Tools")]
	static void Tools()
	{
		// Three hack buttons: clear prefs, gift scene and unlock shapes.
		Hack("HackClear", HackButton.HackFunctions.CLEAR_PLAYER_PREFS);
		Hack("HackGift", HackButton.HackFunctions.GIFT_SCENE);
		Hack("HackShapes", HackButton.HackFunctions.UNLOCK_SHAPES);
		GameObject fps = Obj("Fps");
		fps.AddComponent<GUIText>();
		// The meter writes to three separate GUIText objects for max, median and min.
		HudFpsMeter meter = fps.AddComponent<HudFpsMeter>();
		meter.maxFps = Obj("MaxFps").AddComponent<GUIText>();
		meter.medianFpsText = Obj("MedFps").AddComponent<GUIText>();
		meter.minFps = Obj("MinFps").AddComponent<GUIText>();
		// The Time object gets its GUIText before HUDTime is added.
		Obj("Time").AddComponent<GUIText>().gameObject.AddComponent<HUDTime>();
	}

	static void Hack(string name, HackButton.HackFunctions function)
	{
		GameObject o = Obj(name);
		// A tap gesture plus the hack button with its function.
		o.AddComponent<TapGesture>();
		o.AddComponent<HackButton>().hackFunction = function;
	}

	[Scene("LolipopPresent")]
	static void LolipopPresent()
	{
		GameObject lolipop = Off("Lolipop", null);
		Label("LolipopText", lolipop, "Lolipop!");
		GameObject open = Off("OpenGift", null);
		Label("OpenGiftText", open, "Open");
		// LolipopGift receives both labelled objects as the ones to hide.
		Obj("LolipopGift").AddComponent<LolipopGift>().hideGameobjects = new GameObject[] { lolipop, open };
	}

	// A block designer's test scene: its block, not a decoration, sends the scene's name to GameScene, whose blocks
	// then hold a copy of the same block (the prefab under Resources).
	[Scene("LevelTest")]
	static void LevelTest()
	{
		RegisterBlocks();
		Obj("LevelTest").AddComponent<Block>().context = Block.Context.Obstacle;
	}

	[Scene("TouchDemo")]
	static void TouchDemo()
	{
		GameObject cubes = Obj("Cubes");
		cubes.AddComponent<Cubes>();
		// Breaking(cubes) builds the scene's cube under Cubes; Breaking(null) builds a second cube
		// at the root whose object becomes the prefab of the pieces.
		Breaking(cubes).CubePrefab = Engine.Prefab(Breaking(null).gameObject).transform;

		GameObject floor = Obj("Floor");
		// The floor's tap reports a fixed hit at (3, 0, 0) facing up.
		floor.AddComponent<TapGesture>().hit = new RaycastHit { point = new Vector3(3, 0, 0), normal = Vector3.up };
		Spawner spawner = floor.AddComponent<Spawner>();
		spawner.CubePrefab = Engine.Prefab(Cube("Spawned", null)).transform;
		// Spawned cubes are twice the size of the prefab cube.
		spawner.CubePrefab.localScale = Vector3.one * 2;
		spawner.Container = Obj("Container").transform;

		GameObject side = Cube("Side", cubes);
		// The side cube lives under Cubes and takes pans.
		side.AddComponent<PanGesture>();
		side.AddComponent<Side>();
		GameObject button = Cube("SideButton", null);
		// SideButton sits one unit up at the root, taking press and release.
		button.transform.localPosition = new Vector3(0, 1, 0);
		button.AddComponent<PressGesture>();
		button.AddComponent<ReleaseGesture>();
		button.AddComponent<SideButton>();
		Cube("Big Cube", null).AddComponent<BigCube>();
		GameObject red = Cube("Button", null);
		red.AddComponent<LongPressGesture>();
		red.AddComponent<Button>();
		// The long-press button is coloured red through its own material.
		red.renderer.sharedMaterial.color = Color.red;
		GameObject bump = Cube("Bump", null);
		bump.AddComponent<PressGesture>();
		bump.AddComponent<ReleaseGesture>();
		bump.AddComponent<Bump>();
		Cube("BackgroundCube", null).AddComponent<BackgroundCube>().DecaySpeed = 0.5f;
	}

	[Scene("Scenery")]
	static void Scenery()
	{
		// Sea scrolls along x at 0.3, and foam's second texture along y at 0.25.
		Cube("Sea", null).AddComponent<MoveOffset>().offsetSpeedX = 0.3f;
		Cube("Foam", null).AddComponent<MoveOffsetSecondTexture>().offsetSpeedY = 0.25f;
		Skybox sky = Obj("Sky").AddComponent<Skybox>();
		sky.material = new Material("Sky");
		sky.gameObject.AddComponent<MoveOffsetSkybox>().offsetSpeedX = 0.1f;
		Skybox slave = Obj("SkyVR").AddComponent<Skybox>();
		slave.material = new Material("SkyVR");
		// The VR sky takes the main sky as its master.
		slave.gameObject.AddComponent<MoveOffsetSkyboxSlave>().master = sky;
		RotateObjectBehaviour mill = Cube("Windmill", null).AddComponent<RotateObjectBehaviour>();
		// Spins around z at 90 and is forced on.
		mill.speed = new Vector3(0, 0, 90);
		mill.forceOn = true;
		// The camera stands at (0, 5, -10) and is tagged MainCamera.
		Obj("Camera", new Vector3(0, 5, -10)).AddComponent<Camera>().tag = "MainCamera";
		Cube("Billboard", null).AddComponent<LookAtMainCamera>();
		GameObject pot = Obj("Pot");
		// Pot is scaled by 2, so the plant inside inherits that scale.
		pot.transform.localScale = Vector3.one * 2;
		Cube("Plant", pot).AddComponent<PlantoLookAt>();
		AnimationTimer bird = Animated("Bird", 1).gameObject.AddComponent<AnimationTimer>();
		// The bird's first animation is the looping clip made by Animated, delayed by 0.5.
		bird.firstAnimation = bird.animation.clip;
		bird.timeDelayFirstAnimation = 0.5f;
		AnimationTimerAndSpeed flag = Animated("Flag", 2).gameObject.AddComponent<AnimationTimerAndSpeed>();
		flag.timeDelay = 0.5f;
		flag.startPoint = 0.5f;
		iTweenAnimation banner = Cube("Banner", null).AddComponent<iTweenAnimation>();
		banner.to = new Vector3(5, 0, 0);
		banner.time = 1;
		banner.onEnable = true;
		Animation trick = Animated("Trick", 0.5f);
		// One event at 0.5, the clip's full length, calls Sort.
		trick.clip.events = new AnimationEvent[] { new AnimationEvent { time = 0.5f, functionName = "Sort" } };
		TrickFX fx = trick.gameObject.AddComponent<TrickFX>();
		fx.spriteRender = trick.gameObject.AddComponent<SpriteRenderer>();
		fx.sprites = new Sprite[] { new Sprite("Ollie"), new Sprite("Kickflip") };
		TextMesh score = Label("Score", null, "0");
		score.gameObject.AddComponent<HudTextBehaviour>();
		GameObject plus = Obj("ScoreButton", score.gameObject);
		plus.AddComponent<TapGesture>();
		// Tapping ScoreButton sends SetText with 1234.
		Sender(plus, "SetText").parameter = 1234;
		BgBoxOffsetterBehaviour box = Cube("ScoreBox", null).AddComponent<BgBoxOffsetterBehaviour>();
		box.referenceText = score;
		// The box takes the score text as its reference and is set to realtime.
		box.realtime = true;
		// The shadow label copies the score's text.
		Label("ScoreShadow").gameObject.AddComponent<TextMeshValueCopy>().target = score;
		Obj("UnPause").AddComponent<UnPauseDamIt>();
		GameObject light = Obj("Highlight");
		light.AddComponent<TapGesture>();
		// Highlight's message is not sent up.
		Sender(light, "SetHighlight").isMessageUp = false;
		ButtonHighlight high = light.AddComponent<ButtonHighlight>();
		high.target = Cube("Sign", null);
		// One-pixel textures named for the two states.
		high.textureHighlight = new Texture2D(1, 1) { name = "SignOn" };
		high.textureNotHighlight = new Texture2D(1, 1) { name = "SignOff" };
		light.AddComponent<TapAudio>().audio = new AudioClip("Tap");
	}

	/// <summary>
	/// A readout cube with a looping clip of the given length.
	/// </summary>
	static Animation Animated(string name, float length)
	{
		Animation a = Cube(name, null).AddComponent<Animation>();
		a.clip = new AnimationClip(name, length) { wrapMode = WrapMode.Loop };
		return a;
	}

	/// <summary>
	/// Adds no gesture; callers add the TapGesture themselves.
	/// </summary>
	static ButtonSendMessage Sender(GameObject o, string message)
	{
		ButtonSendMessage b = o.AddComponent<ButtonSendMessage>();
		b.messageToSend = message;
		b.buttonMesh = o.AddComponent<MeshRenderer>();
		b.buttonUp = new Texture("Up");
		b.buttonDown = new Texture("Down");
		return b;
	}

	// The cube the tap splits (the scene's, then the prefab of its pieces, which split again).
	static Breaker Breaking(GameObject parent)
	{
		GameObject o = Cube("Cube", parent);
		o.transform.localPosition = new Vector3(0, 2, 0);
		o.AddComponent<Rigidbody>();
		o.AddComponent<TapGesture>();
		Breaker b = o.AddComponent<Breaker>();
		// The prefab is the cube's own transform.
		b.CubePrefab = o.transform;
		return b;
	}

	// A demo cube: a renderer with its own material, and the readout the host shows.
	static GameObject Cube(string name, GameObject parent)
	{
		// Built on a label, so show prints the readout text written each frame.
		GameObject o = Label(name, parent).gameObject;
		// Each cube has its own material named after it, so colouring one leaves the others alone.
		o.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
		o.AddComponent<Readout>();
		return o;
	}
}
