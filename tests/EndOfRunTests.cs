/*
 * Plays GameScene runs to their end and checks the save-me screen, the results, pausing and the
 * PlayerPrefs written along the way. Die gets an already running game to its end by waiting for a
 * BlockDie at a fixed distance and flicking left, Shown looks for an active object by name, and
 * Pref reads a stored value as text whether it was saved as a string or an int. Several tests
 * chain runs in one test, so values such as deathCount, totalStars and the stored save-me count
 * carry over from one run to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The end of a run in GameScene: death and save-me, the results and touch to continue, pause; then the record
// rule and the save-me count rule. A run dies on the left lane's next BlockDie.
public class EndOfRunTests : World
{
	/// <summary>
	/// Read only after GameScene has loaded.
	/// </summary>
	static PlayerBehaviour Player { get { return PlayerBehaviour._instance; } }

	static bool Shown(string name)
	{
		// Any one active object with the name is enough, and activeInHierarchy also needs every
		// parent active.
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	// From the menu into a run, then left into the BlockDie, until the end of the run shows (save-me or results).
	void Die(bool fromMenu = true)
	{
		// Callers pass false when they have just loaded GameScene themselves or the run is already
		// going.
		if (fromMenu)
		{
			Load("MainMenu");
			Run("load GameScene", "wait 2.5");
		}
		float z = Player.transform.position.z;
		// z is read once beforehand; the block must sit with z − 3 < block z < z − 1, and Until
		// gets a limit of 5.
		Assert.True(Until(() => Engine.Objects.Any(o => o.activeInHierarchy && o.tag == "BlockDie" && Math.Abs(o.transform.position.z - z + 2) < 1), 5));
		Run("flick left");
		Assert.True(Until(() => Gc.gameEnded, 3));
		// Continue stands for the save-me offer and Results for the end screen; either one ends
		// the wait.
		Assert.True(Until(() => Shown("Continue") || Shown("Results"), 4));
		Run("wait 0.1");
	}

	static string Pref(string key)
	{
		// Falls back to the int value written as text, so int keys such as Record and string keys
		// such as gotRecord compare the same way; a missing key reads "0".
		return PlayerPrefs.GetString(key, PlayerPrefs.GetInt(key).ToString());
	}

	[Fact]
	public void DeathOffersSaveMeAndAContinueGoesOnFromZ15WithFullLifeAfterTheInvincibleTime()
	{
		Die();
		Assert.True(Shown("InsaneEnd"));
		Assert.False(Shown("Results"));
		int points = Gc.points;
		// Dropping life to 1 first makes the later check that life is back at maxLife show that
		// the continue refilled it.
		Player.life = 1;
		Run("tap Continue");
		Assert.False(Shown("SaveMe"));
		Assert.False(Gc.gameEnded);
		// The continue puts the player at local z 15 and invincible; after 2.1 seconds that time
		// is over.
		Assert.Equal(new Vector3(0, 0, 15), Player.transform.localPosition);
		Assert.True(Player.invencible);
		Run("wait 2.1");
		Assert.False(Player.invencible);
		Assert.Equal(Player.maxLife, Player.life);
		Assert.True(Gc.points > points);
		Assert.Equal(Gc.points.ToString(), Text("Points"));
	}

	[Fact]
	public void ASkipBanksTheRunOnceAndTouchGoesOnToTheResultsThroughNewHighscoreAfterARecord()
	{
		Die();
		// Seeded after death but before Skip, so totalStars becomes 100 plus the run's coins, e.g.
		// 7 coins give "107".
		PlayerPrefs.SetInt("totalStars", 100);
		PlayerPrefs.SetInt("specialCoin", 4);
		Run("tap Skip", "wait 0.1");
		int points = Gc.points, coins = Player.coinsCount;
		Assert.True(coins > 0);
		Assert.False(Shown("SaveMe"));
		Assert.Equal(new[] { points.ToString(), "true", points.ToString(), coins.ToString(), (100 + coins).ToString() },
			new[] { "Record", "gotRecord", "matchPoints", "matchCoins", "totalStars" }.Select(Pref));
		Run("tap TouchToContinue");
		Assert.Equal("NewHighscore", Application.loadedLevelName);
		Run("wait 0.1", "tap Continue", "wait 0.1");
		Assert.Equal("End_Game_Skate", Application.loadedLevelName);
		// Idols shows the 4 special coins seeded above.
		Assert.Equal(new[] { points.ToString(), (100 + coins).ToString(), coins.ToString(), "4" }, new[] { "PointsShadow", "Coins", "MatchCoins", "Idols" }.Select(Text));
		Assert.Equal("1", Pref("deathCount"));

		Run("load GameScene", "wait 2.5");
		Die(false);
		Run("tap Video", "wait 0.1");
		Assert.False(Shown("Video"));
		// The second run scores no more than the record, so gotRecord turns "false" while
		// totalStars keeps adding both runs' coins and deathCount reaches 2.
		Assert.True(Gc.points <= points);
		Assert.Equal("false", Pref("gotRecord"));
		Assert.Equal((100 + coins + Player.coinsCount).ToString(), Pref("totalStars"));
		Run("tap TouchToContinue", "wait 0.1");
		Assert.Equal("End_Game_Skate", Application.loadedLevelName);
		Assert.Equal("2", Pref("deathCount"));
	}

	[Fact]
	public void PauseStopsTheRunAndResumeCounts321OnRealTimeThenEscapeOrFocusLossPausesAndEscapeWhilePausedQuits()
	{
		Load("MainMenu");
		Run("load GameScene", "wait 2.5", "press Pause");
		int points = Gc.points;
		// Paused at time scale 0, a flick neither jumps nor adds points.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Paused") && Shown("BlackAlpha"));
		Assert.False(Shown("Points") || Shown("Pause"));
		Run("flick up", "wait 1");
		Assert.Equal("RUNNING", Player.jumpFsm.ActiveStateName);
		Assert.Equal(points, Gc.points);

		Run("press Resume");
		// Each step of 3, 2, 1 takes 0.7 seconds while the time scale stays 0, and play resumes at
		// 1 after about 2.1 seconds.
		Assert.Equal("3", Text("Count"));
		Run("wait 0.7");
		Assert.Equal("2", Text("Count"));
		Run("wait 0.7");
		Assert.Equal("1", Text("CountShadow"));
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.7");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Countdown") || Shown("BlackAlpha"));
		Assert.True(Shown("Points") && Shown("Pause"));
		Run("flick up");
		Assert.Equal("JUMPING", Player.jumpFsm.ActiveStateName);

		// Focus lost during the count changes nothing: the run goes on with its curve change.
		Gc.newCurve = new Vector4(50, 0, 0, 0);
		Gc.changingCurve = true;
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Run("press Resume", "wait 0.5");
		// Sent 0.5 seconds into the count; 1.7 seconds later the run has resumed regardless.
		Commands.Find("Pause").SendMessage("OnApplicationFocus", false);
		Run("wait 1.7");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Gc.changingCurve);
		// Losing focus while running does pause, and Escape while paused leaves for MainMenu.
		Commands.Find("Pause").SendMessage("OnApplicationFocus", false);
		Assert.True(Shown("Paused"));
		Run("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyAStrictlyHigherScoreIsARecordAndOneGoesToFacebookWhenLoggedIn()
	{
		// Signed in before the menu loads, but no score is posted until FacebookConnect is tapped
		// in the menu.
		Prime31.Facebook.instance.signIn("me", "Ana Souza");
		Load("MainMenu");
		Run("load GameScene", "wait 0.1");
		PlayerPrefs.SetInt("Record", 50);
		Gc.points = 50;
		// Equal to the stored 50 is no record; 51 is, and Record becomes 51.
		Player.setRecord();
		Assert.Equal(new[] { "false", "50" }, new[] { Pref("gotRecord"), Pref("Record") });
		Gc.points = 51;
		Player.setRecord();
		Assert.Equal(new[] { "true", "51" }, new[] { Pref("gotRecord"), Pref("Record") });
		Run("wait 1");
		Assert.Empty(Prime31.Facebook.instance.postedScores);

		Run("load MainMenu", "tap FacebookConnect", "wait 0.5", "load GameScene", "wait 0.1");
		Gc.points = 52;
		Player.setRecord();
		Run("wait 1");
		Assert.Equal(new[] { 52 }, Prime31.Facebook.instance.postedScores);
	}

	[Fact]
	public void OneContinueARunSoTheNextDeathGoesStraightToTheResultsAndTheStoredSaveCountCyclesThroughThree()
	{
		Die();
		Run("tap Continue", "wait 2.5", "flick right", "wait 0.5");
		// One continue sets the run's count to 1, so the next death offers no save-me and banks
		// the run at once.
		Assert.Equal(1, Gc.saveMeCount);
		Die(false);
		Run("wait 1");
		Assert.True(Shown("Results"));
		Assert.False(Shown("SaveMe"));
		Assert.Equal(Gc.points.ToString(), Pref("matchPoints"));
		// Later continues store 2 and then 0, wrapping after the third.
		foreach (int count in new[] { 2, 0 })
		{
			Run("load GameScene", "wait 2.5");
			Die(false);
			Run("tap Continue");
			Assert.Equal(count, ApplicationController.instance.GetSaveMeCount());
		}
	}
}
