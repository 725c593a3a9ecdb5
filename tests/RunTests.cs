/*
 * Plays GameScene to check the intro, the controls, pickups and power-ups, the speed ramp and the
 * theme rotation. Start loads the menu, writes the given ints to PlayerPrefs and sets
 * ApplicationController.levelBlockTest only for the scene load, so only that load places the test
 * block. Most checks poll with Until, which fails the assert when the condition is not met in
 * time. Engine.Step is used where a single frame matters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A run in GameScene: the intro into the run, the controls, pickups and power-ups, then the rules they rest
// on. A test block (ApplicationController.levelBlockTest, an easy block the insane run never picks
// itself) follows the opening block where a test needs one.
public class RunTests : World
{
	static PlayerBehaviour Player { get { return PlayerBehaviour._instance; } }

	// From the menu (which stores the first-run settings) into GameScene, given stored ints, to the run's start.
	void Start(string testBlock = null, params (string key, int value)[] prefs)
	{
		Load("MainMenu");
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		// The field is static, so it is cleared after the load to keep later loads, in this test
		// or others, from placing the block.
		ApplicationController.levelBlockTest = testBlock;
		Run("load GameScene", "wait 2.5");
		ApplicationController.levelBlockTest = null;
	}

	[Fact]
	public void IntroEndsInARunThatScoresSpeedsUpAndStreamsTheTrack()
	{
		Load("MainMenu");
		Run("load GameScene", "wait 1");
		// One second in, the intro is still playing and points are hidden. By 2.5 s the run has
		// started at multiplier x1.
		Assert.True(Gc.startScene);
		Assert.DoesNotContain("Points", Run("show"));
		Run("wait 1.5");
		Assert.False(Gc.startScene);
		Assert.Equal("x1", Text("Multiplier"));
		GameObject opening = Named("Start");
		Assert.True(opening.activeSelf);

		Run("wait 4");
		// After 4 s of running, the HUD's points and coins match the counters, and speed has grown
		// past the start speed.
		Assert.True(Gc.points > 30);
		Assert.Equal(Gc.points.ToString(), Text("Points"));
		Assert.True(Gc.actualSpeed > Gc.gameStartSpeed);
		Assert.True(Player.coinsCount >= 7);
		Assert.Equal(Player.coinsCount.ToString(), Text("Coins"));
		// The opening block has been recycled: it is inactive and parked at x 200.
		Assert.False(opening.activeSelf);
		Assert.Equal(200, opening.transform.localPosition.x);
		// New SkatePark blocks stream in ahead, while the mountains move closer and the sky
		// scrolls.
		Assert.Contains(Engine.Objects, o => o.activeSelf && o.name.StartsWith("SkatePark") && o.transform.localPosition.z < 40);
		Assert.True(Named("Mountains").transform.localPosition.z < 60 && Named("Sky").renderer.sharedMaterial.mainTextureOffset.x > 0);

		// With every hard block of the theme on the track, the next one is easy.
		((LevelBlocksNew)UnityEngine.Object.FindObjectOfType(typeof(LevelBlocksNew))).maxActiveBlocks = 20;
		Run("wait 0.1");
		Assert.Contains(Engine.Objects, o => o.activeSelf && o.name.StartsWith("SkatePark") && o.name.EndsWith("e"));
	}

	[Fact]
	public void FlicksSteerJumpAndCrawlWhileObstaclesHurtAndABlockDieEndsTheRun()
	{
		Start();
		// Up enters JUMPING and reaches a height of at least 3 within 0.5 s. Down enters CRAWLING.
		// Both return to RUNNING within a second.
		Run("flick up");
		Assert.Equal("JUMPING", Player.jumpFsm.ActiveStateName);
		Assert.True(Until(() => Player.transform.localPosition.y >= 3, 0.5f));
		Assert.True(Until(() => Player.jumpFsm.ActiveStateName == "RUNNING", 1));
		Run("flick down");
		Assert.Equal("CRAWLING", Player.jumpFsm.ActiveStateName);
		Assert.True(Until(() => Player.jumpFsm.ActiveStateName == "RUNNING", 1));

		// The right lane meets an obstacle within 4 s, which drops life below 3.
		Run("flick right");
		Assert.True(Until(() => Player.life < 3, 4));
		// Another hit while blinking costs nothing.
		GameObject hit = new GameObject("Hit");
		hit.tag = "Block";
		hit.AddComponent<BoxCollider>();
		// This Block-tagged collider sits one unit above the player, where a hit would land, yet
		// life stays at 2.
		hit.transform.position = Player.transform.position + Vector3.up;
		Run("wait 0.2");
		Assert.Equal(2, Player.life);
		UnityEngine.Object.Destroy(hit);
		// Back in the middle, the Life bar starts large. Life refills to 3 within 6 s, and 2 s
		// later the bar has shrunk away.
		Run("flick left", "wait 0.5");
		Assert.Equal(0, Player.transform.localPosition.x);
		Assert.True(Named("Life").transform.localScale.y > 0.2f);
		Assert.True(Until(() => Player.life == 3, 6));
		Run("wait 2");
		Assert.True(Named("Life").transform.localScale.y < 0.1f);

		// A side hit while changing lane costs a life and turns back: then flick again.
		for (int i = 0; i < 3 && !Gc.gameEnded; i++)
		{
			Run("flick left");
			Until(() => Gc.gameEnded || Player.basicFsm.ActiveStateName == "MIDDLE", 3);
		}
		Assert.True(Gc.gameEnded);
		// After the end the player stays at -3, a right flick does nothing, and the insane ending
		// shows.
		Assert.Equal(-3, Player.transform.localPosition.x);
		Run("flick right", "wait 3.5");
		Assert.Equal(-3, Player.transform.localPosition.x);
		Assert.True(Named("InsaneEnd").activeInHierarchy);
	}

	[Fact]
	public void CoinsCountOnTheHudAndDoubleCoinsShowsItsItemForItsTime()
	{
		Start("City0e");
		GameObject block = Named("City0e");
		// A negative hook position means the block has passed. By then 16 coins are counted: 7
		// before it, 3 in it, and 3 more doubled to 6.
		Assert.True(Until(() => block.GetComponent<Block>().GetHookPosition() < 0, 6));
		Assert.Equal(7 + 3 + 3 * 2, Player.coinsCount);
		Assert.Equal("16", Text("Coins"));
		Assert.True(Gc.doubleCoins);
		// The HUD shows 4 seconds left, and both the flag and the HUD item turn off within 5 s.
		Assert.Equal("4", Text("DoubleCoinsHud"));
		Assert.True(Until(() => !Gc.doubleCoins, 5));
		Assert.False(Named("DoubleCoinsHud").activeSelf);
	}

	[Fact]
	public void SpeedFollowsTheRampByCharacterSpeedPlusCycleMinusBrakeAndStopsAtTheTop()
	{
		Load("MainMenu");
		Engine.LoadScene("GameScene");
		// Speed is set right after the load, before the intro ends, so the whole run uses it.
		Player.selectedCharacter.GetComponent<CharacterBalance>().speed = 2;
		Run("wait 2.5");
		Gc.cyclePlus = 2;
		Gc.brakeForce = 1;
		Run("wait 3");
		// timeGame advances in even steps, here at least 6. The expected speed is 20 + 20 × the
		// curve at timeGame/120 + 2 − 1, to 3 decimals; at 6 the curve is read at 0.05.
		Assert.True(Gc.timeGame >= 6 && Gc.timeGame % 2 == 0);
		Assert.Equal(20 + 20 * Gc.speed_multiplier.Evaluate(Gc.timeGame / 120) + 2 - 1, Gc.actualSpeed, 3);
		// From 116, one second later timeGame is 118 and the speed has reached the maximum. It
		// then stops at 120 instead of going on.
		Gc.timeGame = 116;
		Run("wait 1");
		Assert.Equal(118, Gc.timeGame);
		Assert.True(Gc.actualSpeed >= Gc.gameMaxSpeed);
		Run("wait 3");
		Assert.Equal(120, Gc.timeGame);
	}

	[Fact]
	public void CoinsCountDoubleUnderDoubleCoinsWhileSpecialCoinsAndEggsAreStored()
	{
		Start();
		int coins = Player.coinsCount, points = Gc.points;
		// A call with 5 adds 5 coins and 2 points. Under double coins the same call adds 10 and 4.
		Player.CountCoin(5, false, false);
		Assert.Equal((coins + 5, points + 2), (Player.coinsCount, Gc.points));
		Gc.StartDoubleCoins();
		points = Gc.points;
		Player.CountCoin(5, false, false);
		Assert.Equal((coins + 15, points + 4), (Player.coinsCount, Gc.points));
		// The two flagged calls change neither counter, and afterwards specialCoin, gift and
		// eggCollected are each 1.
		Player.CountCoin(5, true, false);
		Player.CountCoin(5, false, true);
		Assert.Equal((coins + 15, points + 4), (Player.coinsCount, Gc.points));
		Assert.Equal((coins + 15).ToString(), Text("Coins"));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("specialCoin"), PlayerPrefs.GetInt("gift"), PlayerPrefs.GetInt("eggCollected")));
	}

	[Theory]
	[InlineData("SkatePark2e", "specialCoin")]
	[InlineData("Beach2e", "gift")]
	public void SpecialCoinsAndEggsOnTheTrackAreStored(string block, string key)
	{
		Start(block);
		// Running through the block stores 1 under the key within 5 s.
		Assert.True(Until(() => PlayerPrefs.GetInt(key) == 1, 5));
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(1, 5)]
	[InlineData(3, 9)]
	public void PowerUpsLastTheStepOfTheirStoredLevel(int level, float seconds)
	{
		// The same level is stored for all three power-ups. Per the data, levels 0 and 1 last 5 s
		// and level 3 lasts 9 s.
		Start(null, ("doubleCoins", level), ("pimenta", level), ("pterodatilo", level));
		Gc.StartDoubleCoins();
		Gc.StartSpeedup();
		// Speed is read after StartSpeedup. 0.2 s before the end it is unchanged and all three HUD
		// items still show.
		float speed = Gc.actualSpeed;
		Gc.StartKite();
		Run("wait " + (seconds - 0.2f));
		Assert.Equal(speed, Gc.actualSpeed);
		Assert.True(Named("DoubleCoinsHud").activeSelf && Named("SpeedupHud").activeSelf && Named("KiteHud").activeSelf && !Gc.fallingKite);
		// 0.2 s past the end, double coins and speed-up are off and the kite has begun to fall.
		Run("wait 0.4");
		Assert.False(Named("DoubleCoinsHud").activeSelf || Named("SpeedupHud").activeSelf || Gc.doubleCoins || Gc.speedingUp);
		Assert.True(Gc.fallingKite);
	}

	[Fact]
	public void ThemesRotateAndTheTrackFollowsThroughItsTransitionBlock()
	{
		Load("MainMenu");
		Run("load GameScene");
		// A tenth of a minute per theme lets every change happen within the waits below.
		Gc.minutesToChangeTheme = 0.1f;
		Run("wait 2.5");
		LevelBlocksNew level = Named("Level").GetComponent<LevelBlocksNew>();
		// For each theme in turn, the theme switches, the transition block appears, a block of
		// that theme follows, and the sky texture and music clip change to match.
		foreach (Block.Theme theme in new[] { Block.Theme.City, Block.Theme.Beach, Block.Theme.SkatePark })
		{
			Assert.True(Until(() => Gc.currentTheme == theme, 6));
			Assert.True(Until(() => level.activeBlocks.Contains(level.transitionBlock), 3));
			Assert.True(Until(() => level.activeBlocks.Cast<Block>().Any(b => b.theme == theme && b.name.StartsWith(theme.ToString())), 3));
			Assert.True(Until(() => Gc.skyRenderer.sharedMaterial.mainTexture == Gc.themeBg[(int)theme], 3));
			Assert.True(Until(() => AudioGameManager._instance.bgMusic.clip.name == theme.ToString() && AudioGameManager._instance.bgMusic.isPlaying, 3));
		}
		// Going through City, Beach and back to SkatePark counts one full cycle.
		Assert.Equal(1, Gc.cycleCount);
	}

	[Fact]
	public void LaneMovesSnapOnTheirLaneAndSendCheck()
	{
		Start();
		// Each flick enters its moving state and is stepped frame by frame. The last x before the
		// switch must be 0.01 to 0.5 from the lane, so the end is a snap onto the exact lane x.
		foreach ((string flick, string moving, string lane, float x) in new[] { ("right", "GOING_RIGHT", "RIGHT", 3f), ("left", "GOING_RM", "MIDDLE", 0f), ("left", "GOING_LEFT", "LEFT", -3f), ("right", "GOING_LM", "MIDDLE", 0f) })
		{
			Run("flick " + flick);
			Assert.Equal(moving, Player.basicFsm.ActiveStateName);
			float last = 0;
			while (Player.basicFsm.ActiveStateName == moving)
			{
				last = Player.transform.localPosition.x;
				Engine.Step();
			}
			Assert.InRange(Math.Abs(last - x), 0.01f, 0.5f);
			Assert.Equal((lane, x), (Player.basicFsm.ActiveStateName, Player.transform.localPosition.x));
		}
	}

	[Fact]
	public void ABoostOpensTheRunAndEndsAfterItsPointsSpendingOneRaio()
	{
		// With 2 raio stored, the run opens with a boost: the camera enters BOOST and speed is at
		// least 40.
		Start(null, ("raio", 2));
		PlayMakerFSM camera = Named("CameraRig").GetComponent<PlayMakerFSM>();
		Assert.True(Named("Boost").activeSelf);
		Assert.True(Until(() => camera.ActiveStateName == "BOOST", 2));
		Assert.True(Gc.actualSpeed >= 40);
		// The boost ends in NORMAL within 8 s, having spent one raio, with speed below 30 and at
		// least 1500 points.
		Assert.True(Until(() => camera.ActiveStateName == "NORMAL", 8));
		Assert.Equal(1, PlayerPrefs.GetInt("raio"));
		Assert.True(Gc.actualSpeed < 30 && Gc.points >= 1500);
		// A right flick steers again once the boost is over.
		Run("flick right");
		Assert.Equal("GOING_RIGHT", Player.basicFsm.ActiveStateName);
	}

	[Fact]
	public void AMushroomThrowsThePlayerUp()
	{
		Start("City2e");
		// The mushroom in this block starts a jump within 5 s, and the player lands within 2 s.
		Assert.True(Until(() => Player.jumpFsm.ActiveStateName == "JUMPING", 5));
		Assert.True(Until(() => Player.jumpFsm.ActiveStateName == "RUNNING", 2));
	}

	[Fact]
	public void AKiteFliesAtKiteHighForItsTimeThenFallsAndLands()
	{
		Start("City1e");
		// The kite sets onKite and FLYING and lifts the player above 7.5. After falling, the
		// player lands near the ground, still invincible.
		Assert.True(Until(() => Gc.onKite, 5));
		Assert.Equal("FLYING", Player.jumpFsm.ActiveStateName);
		Assert.True(Until(() => Player.transform.localPosition.y > 7.5f, 2));
		Assert.True(Until(() => Gc.fallingKite, 5));
		Assert.True(Until(() => Player.jumpFsm.ActiveStateName == "RUNNING", 3));
		Assert.False(Gc.onKite || Named("KiteHud").activeSelf);
		Assert.True(Player.transform.localPosition.y < 0.5f && Player.invencible);
	}

	[Fact]
	public void AJackpotSpinsItsReelsAtHalfTimeAndStopsThemOnAFace()
	{
		Start("Beach0e");
		Assert.True(Until(() => Named("Slots").activeSelf, 5));
		// Time runs at half speed while the slots show and at full speed once they close.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Until(() => !Named("Slots").activeSelf, 8));
		Assert.Equal(1, Time.timeScale);
		// The reel's z angle divided by 36 is a whole number to 3 decimals, so the reel stopped on
		// a 36-degree step.
		float face = Named("Reel2").transform.localEulerAngles.z / 36;
		Assert.Equal(Math.Round(face), face, 3);
	}

	[Fact]
	public void AMagnetPullsCoinsFromAfar()
	{
		Start("SkatePark0e");
		Block block = Named("SkatePark0e").GetComponent<Block>();
		Assert.True(Until(() => Gc.isMagnet, 5));
		// This tracks the block's last coin. While the coin exists, ahead holds the hook position
		// minus 5, so over 5 means it was taken with the hook still more than 10 ahead.
		GameObject coin = block.transform.Cast<Transform>().Last(t => t.name == "Coin").gameObject;
		float ahead = 0;
		Assert.True(Until(() => { ahead = coin.activeSelf ? block.GetHookPosition() - 5 : ahead; return !coin.activeSelf; }, 2));
		Assert.True(ahead > 5);
	}

	[Fact]
	public void ASlidingRailSlidesThePlayerWhileOnIt()
	{
		Start("SkatePark1e");
		// The rail turns on the sliding effect and the FSM's sliding flag, and the effect goes off
		// within a second.
		Assert.True(Until(() => Player.slidingFX.activeSelf, 5));
		Assert.True(Player.jumpFsm.Fsm.Variables.GetFsmBool("sliding").Value);
		Assert.True(Until(() => !Player.slidingFX.activeSelf, 1));
	}

	[Fact]
	public void ALiveDinoRunsAtThePlayerOnceNear()
	{
		Start("Beach1e");
		LiveObject dino = Named("Beach1e").GetComponentInChildren<LiveObject>();
		// Once the player is near, the dino moves toward the player, closer than 14 in local z.
		Assert.True(Until(() => dino.transform.localPosition.z < 14, 5));
	}
}
