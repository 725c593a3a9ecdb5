// Builder of GameScene, the run: the game control and its HUD, the player with its characters, FX and its
// lane and jump FSMs, the audio with the music's fade-out state, the intro clip, the cameras, the input objects,
// and the track: the block prefabs registered under Resources "Blocks/Obstacles" that LevelBlocksNew streams.
using System;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;

// Scene data playing the transition block's trigger: the runner's entering calls what the scene wired.
public class RunnerTrigger : MonoBehaviour
{
	public Action entered;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			entered();
		}
	}
}

public static partial class Scenes
{
	const float Lane = 3;

	[Scene("GameScene")]
	static void GameScene()
	{
		RegisterBlocks();
		GameObject control = Obj("GameControl", null, "GameControl");
		GameControl gc = control.AddComponent<GameControl>();
		control.AddComponent<TouchScript.TouchManager>();
		control.AddComponent<Animator>();
		gc.minutesToChangeTheme = 0.5f;
		gc.removeBlocksDistance = -10;
		gc.speed_multiplier_insane = gc.speed_multiplier_downhill = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		gc.gameStartSpeed = 20;
		gc.gameMaxSpeed = 40;
		gc.minutesToGetMaxSpeed = 2;
		gc.material_curved_shader = new Material[0];
		gc.SpeedupPower = 10;
		gc.kiteHigh = 8;
		gc.powerUpPoints = 50;
		gc.powerUpTimeSteps = new float[] { 5, 7, 9, 11, 13 };
		gc.timeToAppearPowerUp = 1;
		gc.timeToSave = 3;
		gc.boostPower = 20;
		gc.boostPoints = 1500;
		gc.themeBg = new Texture[] { new Texture("SkatePark"), new Texture("City"), new Texture("Beach") };

		// The player: body, characters, FX, pickup spheres and the intro clip. The first character is the chaser;
		// the menu selects None before a quick run, which matches no character and keeps the Boy set here.
		GameObject p = Obj("Player", null, "Player");
		PlayerBehaviour pb = p.AddComponent<PlayerBehaviour>();
		p.AddComponent<Rigidbody>();
		CapsuleCollider body = p.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 1, 0);
		pb.audiosrc = p.AddComponent<AudioSource>();
		Animation intro = p.AddComponent<Animation>();
		intro.AddClip(Clip("cameraCutScene", 2, "EndCutScene", "CutsceneEnded"), "cameraCutScene");
		intro.AddClip(Clip("cameraCutSceneCardBoard", 2, "EndCutScene", "CutsceneCardboardEnded"), "cameraCutSceneCardBoard");
		intro.AddClip(Clip("cameraCutSceneEnd", 1), "cameraCutSceneEnd");
		intro.AddClip(Clip("cameraSaveMe", 1), "cameraSaveMe");
		CutSceneAnimationEndCaller ender = p.AddComponent<CutSceneAnimationEndCaller>();
		pb.chars = new GameObject[] { Character("Dino", p, ApplicationController.Characters.Boy), Character("Boy", p, ApplicationController.Characters.Boy), Character("Girl", p, ApplicationController.Characters.Girl) };
		pb.selectedCharacter = pb.chars[1];
		pb.playerBalance = pb.chars[1].GetComponent<CharacterBalance>();
		pb.leftLimit = -Lane;
		pb.rightLimit = Lane;
		pb.offsetTrack = Lane;
		pb.maxLife = 3;
		pb.blinkingTime = 1;
		pb.recoverTime = 3;
		pb.enemyDistanceClose = -4;
		pb.enemyDistanceFar = -12;
		pb.enemyDistanceDeath = -1.5f;
		pb.starFx = Obj("StarFx", p).AddComponent<Animation>();
		pb.damageFx = Obj("DamageFx", p).AddComponent<Animation>();
		pb.powerUpFx = Obj("PowerUpFx", p).AddComponent<Animation>();
		pb.smokeFx = Off("SmokeFx", p);
		pb.magnetFx = Off("MagnetFx", p);
		pb.speedFx = Off("SpeedFx", p);
		pb.slidingFX = Off("SlidingFx", p);
		pb.coolFx = Obj("CoolFx", p).AddComponent<Animator>();
		Trigger(Obj("PlayerCoins", p, "PlayerCoins"), new Vector3(0, 1, 0), 2);
		Trigger(Obj("ActiveLive", new Vector3(0, 1, 30), p), Vector3.zero, new Vector3(10, 4, 2)).tag = "ActiveLive";
		pb.basicFsm = LaneFsm(pb);
		pb.jumpFsm = JumpFsm(pb);
		Obj("Floor", null, "Floor").AddComponent<BoxCollider>().size = new Vector3(12, 1, 400);
		gc.levelStar = Off("LevelStar", null);

		// The cameras: the run camera under its rig (field of view, boost FSM), the sky, the VR rig.
		GameObject rig = Obj("CameraRig", new Vector3(0, 4, -8), p);
		rig.AddComponent<CameraMoveBehaviour>();
		Graph(rig.AddComponent<PlayMakerFSM>(), "NORMAL", "NORMAL BOOST", "NORMAL boost BOOST", "BOOST go_up NORMAL");
		gc.nonVRCamera = Obj("Main Camera", rig, "MainCamera").AddComponent<Camera>();
		GameObject sky = Obj("Sky", new Vector3(0, 20, 200));
		sky.AddComponent<MeshRenderer>().sharedMaterial = new Material("sky") { mainTexture = gc.themeBg[0] };
		gc.skyPlane = sky.AddComponent<MoveOffset>();
		gc.skyPlane.offsetSpeedX = 0.02f;
		gc.skyRenderer = sky.renderer;
		OffsetAnimationBehaviour mountains = Obj("Mountains", new Vector3(0, 0, 60)).AddComponent<OffsetAnimationBehaviour>();
		mountains.offset = 40;
		mountains.speed = 0.5f;
		GameObject cardboard = Obj("Cardboard");
		cardboard.AddComponent<Cardboard>();
		Obj("Head", cardboard).AddComponent<CardboardHead>();
		ender.cardboardParentTarget = rig;
		GameObject events = Obj("EventSystem");
		events.AddComponent<StandaloneInputModule>();
		events.AddComponent<TouchInputModule>();
		events.AddComponent<GazeInputModule>();

		// The audio: one source per sound, as AudioGameManager reaches them through .audio.
		GameObject sound = Obj("AudioManager", null, "AudioManager");
		AudioGameManager am = sound.AddComponent<AudioGameManager>();
		sound.AddComponent<AudioSource>().clip = am.coinCollect = new AudioClip("coin");
		sound.AddComponent<Animator>();
		ClipState fade = sound.AddComponent<ClipState>();
		fade.trigger = "out";
		fade.endEvent = "ChangeBGM";
		foreach (string s in "bgMusic hit dinoRoar dinoSteps specialCoinCollect powerUpCollect magnetCollect pterodactylSoundFX speedSoundFX voice switchTrack jump crawl running jackpotFx jackpotSpinning thunder".Split(' '))
		{
			GameObject o = Obj(s, sound);
			typeof(AudioGameManager).GetField(s).SetValue(am, o.AddComponent<AudioSource>());
			o.audio.clip = new AudioClip(s);
		}
		am.bgMusic.loop = true;
		am.bgmMusics = new AudioClip[] { new AudioClip("SkatePark"), new AudioClip("City"), new AudioClip("Beach") };
		am.defaultMusic = am.bgmMusics[0];
		am.speedupMusic = new AudioClip("speedup");
		am.magnetMusic = new AudioClip("magnet");
		am.yes = new AudioClip("yes");
		am.no = new AudioClip("no");

		// The HUD: coins, power-ups and life on the left, points and multiplier on the right, the downhill
		// clock, the slot machine, the boost logo and the end-of-run panels.
		GameObject hudCam = Obj("HudCamera", null, "HudCamera");
		hudCam.AddComponent<Camera>().isOrthoGraphic = true;
		HudCameraController hud = hudCam.AddComponent<HudCameraController>();
		gc.hudCamera = hudCam.GetComponent<Camera>();
		gc.leftHud = Obj("LeftHud", hudCam);
		hud.coinsHud = Label("Coins", gc.leftHud, "0").gameObject;
		pb.coinsHud = hud.coinsHud.AddComponent<HudTextBehaviour>();
		hud.powerHud = Obj("PowerUps", gc.leftHud);
		gc.powerUpHud = hud.powerHud.AddComponent<PowerUpHudControl>();
		gc.magnetHud = PowerItem("MagnetHud", hud.powerHud);
		gc.kiteHud = PowerItem("KiteHud", hud.powerHud);
		gc.speedupHud = PowerItem("SpeedupHud", hud.powerHud);
		gc.doubleCoinsHud = PowerItem("DoubleCoinsHud", hud.powerHud);
		hud.pauseHud = Obj("Pause", gc.leftHud);
		pb.healthHud = Obj("Health", gc.leftHud);
		HealthHud health = pb.healthHud.AddComponent<HealthHud>();
		health.life = Obj("Life", pb.healthHud);
		health.opponent = Obj("Opponent", pb.healthHud);
		gc.rightHud = Obj("RightHud", hudCam);
		gc.pointsText = Label("Points", gc.rightHud, "0");
		hud.pointsHud = pb.pointsHud = gc.pointsText.gameObject;
		hud.multiplierText = Label("Multiplier", gc.rightHud).gameObject;
		hud.multiplierTextShadow = Label("MultiplierShadow", hud.multiplierText).gameObject;
		foreach (GameObject o in new[] { hud.coinsHud, hud.powerHud, hud.pauseHud, hud.pointsHud, hud.multiplierText })
		{
			o.SetActive(false);
		}
		gc.downhillHud = Obj("DownhillHud", hudCam);
		gc.timeText = Label("Time", gc.downhillHud);
		pb.jackPot = Obj("JackPot", hudCam).AddComponent<JackPotHud>();
		pb.jackPot.obj = Off("Slots", pb.jackPot.gameObject);
		pb.jackPot.roletas = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			(pb.jackPot.roletas[i] = Obj("Reel" + i, pb.jackPot.obj)).AddComponent<RotateObjectBehaviour>();
		}
		gc.boostLogo = Off("BoostLogo", hudCam);
		hud.saveMeHud = Off("SaveMe", hudCam);
		hud.insaneEnd = Off("InsaneEnd", hud.saveMeHud);
		hud.timesupHud = Off("TimesUp", hud.saveMeHud);
		hud.saveMeHudCardboard = Off("SaveMeVR", hudCam);
		hud.timesupHudCardboard = Off("TimesUpVR", hud.saveMeHudCardboard);
		pb.hudVRinsane = Obj("VRInsaneHud", hudCam);
		pb.coinsHudCardboard = Label("CoinsVR", pb.hudVRinsane);
		pb.pointsHudCardboard = Label("PointsVR", pb.hudVRinsane);
		pb.hudVRdownhill = Obj("VRDownhillHud", hudCam);

		// Input and the intro: the swipe area (off during the intro), the VR/tilt steering, the cutscene.
		GameObject touch = Obj("Touch");
		touch.AddComponent<FlickGesture>();
		touch.AddComponent<SwipeScript>();
		CardboardGameController vr = Obj("VRController").AddComponent<CardboardGameController>();
		vr.MainCharacterObject = p;
		// The runner stands under VRController, which GameControl takes under itself in downhill.
		p.transform.parent = vr.transform;
		vr.insaneHud = pb.hudVRinsane;
		vr.downhillHud = pb.hudVRdownhill;
		vr.minSidePosition = -Lane;
		vr.maxSidePosition = Lane;
		vr.hudRail = Off("HudRail", hudCam);
		vr.railPointer = Obj("RailPointer", vr.hudRail);
		vr.left = Trigger(Obj("SideLeft", new Vector3(-1.5f, 1, 0), p), Vector3.zero, new Vector3(1, 1, 2)).gameObject.AddComponent<DownhillTriggerDetectorSide>();
		vr.right = Trigger(Obj("SideRight", new Vector3(1.5f, 1, 0), p), Vector3.zero, new Vector3(1, 1, 2)).gameObject.AddComponent<DownhillTriggerDetectorSide>();
		CutSceneController cut = Obj("CutScene").AddComponent<CutSceneController>();
		cut.touch = touch;
		cut.cameraCutScene = p;
		cut.hud = hud;
		cut.audio = am;
		cut.moveOff = gc.skyPlane;
		gc.cutSceneController = cut;
		gc.initialAnimationController = intro;

		// The track, with its transition block (reached, it changes the sky and fades the music to the theme's)
		// and, in a block test, the debug HUD of its blocks.
		LevelBlocksNew level = Obj("Level").AddComponent<LevelBlocksNew>();
		level.levelType = Block.Context.Obstacle;
		level.maxActiveBlocks = 3;
		level.blockWaitTime = 1;
		level.transitionBlock = Prefab("Transition", Block.Dificulty.easy, Block.Theme.Transition, 2).GetComponent<Block>();
		level.transitionBlock.transform.parent = level.transform;
		GameObject gateObj = Obj("ThemeGate", new Vector3(0, 1, 1), level.transitionBlock.gameObject);
		RunnerTrigger gate = Trigger(gateObj, Vector3.zero, new Vector3(12, 20, 2)).gameObject.AddComponent<RunnerTrigger>();
		gate.entered = gc.ChangeBG;
		gate.entered += am.CrossFadeBGM;
		level.debugBlocksHud = Obj("DebugBlocks", hudCam).AddComponent<DebugBlocks>();
		level.debugBlocksHud.activeBlocks = Label("DebugCur", level.debugBlocksHud.gameObject);
		level.debugBlocksHud.lastBlockGui = Label("DebugLast", level.debugBlocksHud.gameObject);
		level.debugBlocksHud.gameObject.SetActive(level.debugBlocks = ApplicationController.levelBlockTest != null);
		FriendToBeat(null);
		EndOfRun(pb, hud, am);
		Modes(gc, vr, hud, rig, cardboard);
		QualityPopUp(level);
	}

	static GameObject Off(string name, GameObject parent)
	{
		GameObject o = Obj(name, parent);
		o.SetActive(false);
		return o;
	}

	static AnimationClip Clip(string name, float length, params string[] events)
	{
		return new AnimationClip(name, length) { events = events.Select(e => new AnimationEvent { time = length, functionName = e }).ToArray() };
	}

	static GameObject Character(string name, GameObject parent, ApplicationController.Characters who)
	{
		GameObject o = Obj(name, parent);
		CharacterBalance b = o.AddComponent<CharacterBalance>();
		b.character = who;
		b.speed = 1;
		b.startRunAwaySound = b.startCatcherSound = b.endGotchaSound = b.endGenericSound = b.powerUpSound = new AudioClip[] { new AudioClip(name + "Voice") };
		b.skates = new GameObject[] { Obj("Skate0", o), Obj("Skate1", o), Obj("Skate2", o) };
		b.skatePowerUp = Obj("FlyingSkate", o);
		b.head = new Renderer[] { Obj("Head", o).AddComponent<MeshRenderer>() };
		o.AddComponent<Animator>();
		o.AddComponent<Animation>();
		return o;
	}

	static PowerUpHud PowerItem(string name, GameObject parent)
	{
		TextMesh text = Label(name, parent);
		PowerUpHud item = text.gameObject.AddComponent<PowerUpHud>();
		item.timeText = text;
		item.bar = Obj("Bar", text.gameObject).transform;
		text.gameObject.SetActive(false);
		return item;
	}

	static Collider Trigger(GameObject o, Vector3 center, float radius)
	{
		SphereCollider s = o.AddComponent<SphereCollider>();
		s.center = center;
		s.radius = radius;
		s.isTrigger = true;
		return s;
	}

	static Collider Trigger(GameObject o, Vector3 center, Vector3 size)
	{
		BoxCollider b = o.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		b.isTrigger = true;
		return b;
	}

	// A graph: the plain states (those with actions the caller adds first), then "FROM EVENT TO" lines.
	static PlayMakerFSM Graph(PlayMakerFSM f, string start, string plain, params string[] lines)
	{
		foreach (string state in plain.Split(' '))
		{
			f.Fsm.AddState(state);
		}
		foreach (string l in lines)
		{
			string[] w = l.Split(' ');
			f.Fsm.AddTransition(w[0], w[1], w[2]);
		}
		f.Fsm.startState = start;
		return f;
	}

	// The lane FSM: SwipeScript's swipe_left/swipe_right start a lane move, whose action slides x to the
	// lane until PlayerBehaviour.TrackEvents snaps it and sends "check"; "cancel" turns back.
	static PlayMakerFSM LaneFsm(PlayerBehaviour pb)
	{
		PlayMakerFSM f = pb.gameObject.AddComponent<PlayMakerFSM>();
		foreach (string s in new[] { "GOING_RIGHT", "GOING_LEFT", "GOING_LM", "GOING_RM" })
		{
			f.Fsm.AddState(s, pb.SetAnimation, Move(f, true, s == "GOING_RIGHT" ? Lane : s == "GOING_LEFT" ? -Lane : 0, 20, null));
		}
		return Graph(f, "MIDDLE", "MIDDLE LEFT RIGHT", "MIDDLE swipe_right GOING_RIGHT", "MIDDLE swipe_left GOING_LEFT", "LEFT swipe_right GOING_LM",
			"RIGHT swipe_left GOING_RM", "GOING_RIGHT check RIGHT", "GOING_LEFT check LEFT", "GOING_LM check MIDDLE", "GOING_RM check MIDDLE",
			"GOING_RIGHT cancel GOING_RM", "GOING_LEFT cancel GOING_LM", "GOING_LM cancel GOING_LEFT", "GOING_RM cancel GOING_RIGHT");
	}

	// The jump FSM: a jump rises to 3 and falls until the floor's collision sends "landed"; a runner above the
	// floor with nothing solid under it falls (the rigidbody's gravity); down crawls for 0.8 s (forced down
	// first when airborne); the kite flies and lands it; "sliding" is a flag.
	static PlayMakerFSM JumpFsm(PlayerBehaviour pb)
	{
		PlayMakerFSM f = pb.gameObject.AddComponent<PlayMakerFSM>();
		float crawlEnd = 0;
		f.Fsm.AddState("JUMPING", () => AudioGameManager._instance.PlayJump(), Move(f, false, 3, 10, "top"));
		f.Fsm.AddState("FALLING", null, Move(f, false, 0, 10, null));
		f.Fsm.AddState("RUNNING", null, () =>
		{
			if (f.transform.localPosition.y > 0 && !Supported(f.collider))
			{
				f.Fsm.Event("fall");
			}
		});
		f.Fsm.AddState("FORCE_DOWN", null, Move(f, false, 0, 30, null));
		f.Fsm.AddState("CRAWLING", () => crawlEnd = Time.time + 0.8f, () =>
		{
			if (Time.time >= crawlEnd)
			{
				f.Fsm.Event("finished");
			}
		});
		f.Fsm.AddGlobalTransition("fly", "FLYING");
		f.Fsm.Variables.AddFsmBool("sliding", false);
		return Graph(f, "RUNNING", "FLYING drop", "RUNNING jump JUMPING", "RUNNING fall FALLING", "RUNNING mushroom JUMPING", "RUNNING down CRAWLING",
			"JUMPING top FALLING", "JUMPING cancel FALLING", "JUMPING down FORCE_DOWN", "FALLING landed RUNNING", "FALLING down FORCE_DOWN",
			"FALLING mushroom JUMPING", "FORCE_DOWN landed CRAWLING", "CRAWLING jump JUMPING", "CRAWLING finished RUNNING",
			"CRAWLING mushroom JUMPING", "FLYING down drop", "FLYING land FALLING", "drop land FALLING");
	}

	static bool Supported(Collider body)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Any(c => c != body && c.enabled && !c.isTrigger && c.bounds.Intersects(body.bounds));
	}

	// A state's action: each frame moves the player's x (or y) toward a value, then sends done (if any).
	static Action Move(PlayMakerFSM f, bool alongX, float to, float speed, string done)
	{
		return () =>
		{
			Vector3 v = f.transform.localPosition;
			float at = alongX ? v.x : v.y, step = speed * Time.deltaTime;
			at = Math.Abs(to - at) <= step ? to : at + Math.Sign(to - at) * step;
			f.transform.localPosition = alongX ? new Vector3(at, v.y, v.z) : new Vector3(v.x, at, v.z);
			if (done != null && at == to)
			{
				f.Fsm.Event(done);
			}
		};
	}

	// The block prefabs, once: for each theme three tracks (coins in the middle lane, a BlockDie on the
	// left, a Block and a Creep on the right, and one pickup or feature each), hard for the insane run and
	// easy for downhill; the opening block, the boost block and LevelTest's block.
	static void RegisterBlocks()
	{
		if (Resources.LoadAll("Blocks/Obstacles", typeof(GameObject)).Length > 0)
		{
			return;
		}
		for (int t = 0; t < 3; t++)
		{
			for (int i = 0; i < 3; i++)
			{
				Resources.Register("Blocks/Obstacles", Track((Block.Theme)t + "" + i, Block.Dificulty.hard, (Block.Theme)t, t * 3 + i));
				Resources.Register("Blocks/Obstacles", Track((Block.Theme)t + "" + i + "e", Block.Dificulty.easy, (Block.Theme)t, t * 3 + i));
			}
		}
		Resources.Register("Blocks/Obstacles", Track("Start", Block.Dificulty.initial, Block.Theme.SkatePark, -1));
		Resources.Register("Blocks/Obstacles", Track("Boost", Block.Dificulty.boost, Block.Theme.SkatePark, -1));
		Resources.Register("Blocks/Obstacles", Track("LevelTest", Block.Dificulty.easy, Block.Theme.SkatePark, 0));
	}

	static GameObject Prefab(string name, Block.Dificulty dificulty, Block.Theme theme, int pieces)
	{
		GameObject o = new GameObject(name);
		Block b = o.AddComponent<Block>();
		b.context = Block.Context.Obstacle;
		b.dificulty = dificulty;
		b.theme = theme;
		Obj("ExtraDecoration", o);
		for (int i = 0; i < pieces; i++)
		{
			Obj("Piece" + i, new Vector3(0, 0, i * 10), o).AddComponent<BlockPiece>();
		}
		return o;
	}

	// Layout -1 is the plain opening; 0..8 add, by theme and index: magnet, a sliding rail, a special coin;
	// double coins, kite, mushroom; jackpot, a live dino (right lane), a gift egg.
	static GameObject Track(string name, Block.Dificulty dificulty, Block.Theme theme, int layout)
	{
		GameObject b = Prefab(name, dificulty, theme, 4);
		for (int z = 5; z < 40; z += 5)
		{
			if (z != 20 || layout < 0)
			{
				Coin(b, z, false, false);
			}
		}
		if (layout < 0)
		{
			return b;
		}
		Solid(b, "BlockDie", -Lane, 1, 15, 2);
		Solid(b, "BlockDie", -Lane, 1, 35, 2);
		Solid(b, "Creep", Lane, 2.25f, 35, 1.5f);
		if (layout != 7)
		{
			Solid(b, "Block", Lane, 1, 15, 2);
		}
		switch (layout)
		{
		case 0:
			Pickup(b).AddComponent<MagnetBehaviour>();
			break;
		case 1:
			Solid(b, "Sliding", 0, 0.25f, 20, 0.5f).GetComponent<BoxCollider>().size = new Vector3(2, 0.5f, 6);
			break;
		case 2:
			Coin(b, 20, true, false);
			break;
		case 3:
			Pickup(b).AddComponent<DoubleCoins>();
			break;
		case 4:
			GameObject kite = Pickup(b);
			kite.AddComponent<KiteBehaviour>().model = Obj("Model", kite);
			break;
		case 5:
			GameObject mushroom = Pickup(b);
			mushroom.AddComponent<MushroomJump>().fx = mushroom.AddComponent<Animation>();
			break;
		case 6:
			GameObject jackpot = Pickup(b);
			jackpot.AddComponent<JackPotBehaviour>().model = Obj("Model", jackpot);
			break;
		case 7:
			GameObject dino = Solid(b, "Block", Lane, 1, 15, 2);
			dino.AddComponent<Animation>();
			dino.AddComponent<LiveObject>().speed = 10;
			break;
		case 8:
			Coin(b, 20, false, true);
			break;
		}
		return b;
	}

	static GameObject Pickup(GameObject block)
	{
		GameObject o = Obj("Pickup", new Vector3(0, 1, 20), block);
		Trigger(o, Vector3.zero, 0.5f);
		return o;
	}

	static GameObject Coin(GameObject block, float z, bool special, bool gift)
	{
		GameObject o = Obj(special ? "SpecialCoin" : gift ? "Egg" : "Coin", new Vector3(0, 1, z), block);
		o.tag = "Coin";
		Trigger(o, Vector3.zero, 0.5f);
		CollectableCoinBehaviour c = o.AddComponent<CollectableCoinBehaviour>();
		c.coinValue = 1;
		c.probability = 1;
		c.special = special;
		c.gift = gift;
		c.yellowStar = Obj("YellowStar", o);
		c.redStar = Obj("RedStar", o);
		return o;
	}

	static GameObject Solid(GameObject block, string tag, float x, float y, float z, float height)
	{
		GameObject o = Obj(tag, new Vector3(x, y, z), block);
		o.tag = tag;
		o.AddComponent<BoxCollider>().size = new Vector3(2, height, 1);
		return o;
	}
}
