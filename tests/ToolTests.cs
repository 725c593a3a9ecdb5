/*
 * Runs the tools, touch demo and scenery scenes through the test host and checks what they show
 * after taps, presses, drags and waits, and checks the ad wrapper's calls through the plugin
 * stub's log. Some tests touch static state that outlives them, such as
 * ApplicationController.levelBlockTest, Engine.frameTime and the stub's call list, so those tests
 * reset it themselves.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// The debug tools, the touch demo objects, the scenery and UI helpers, the ads wrapper, then the hack button's
// tap count and the FPS meter's figures.
public class ToolTests : World
{
	/// <summary>
	/// Repeats the same tap command count times in one Run batch and returns whatever Run returns
	/// for it.
	/// </summary>
	string Taps(string name, int count)
	{
		return Run(Enumerable.Repeat("tap " + name, count).ToArray());
	}

	/// <summary>
	/// Passes when actual lies in the closed range expected minus within to expected plus within,
	/// which is 0.05 either side by default.
	/// </summary>
	static void Near(float expected, float actual, float within = 0.05f)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}

	[Fact]
	public void HackButtonsUnlockPicturesOpenTheGiftAndClearPrefs()
	{
		Load("Tools");
		// Seven taps fire the button once and unlock all 16 pictures, indexes 0 to 15.
		Taps("HackShapes", 7);
		Assert.True(Enumerable.Range(0, 16).All(ApplicationController.isActivePicture));
		Assert.Equal("Time: 0.27", Named("Time").guiText.text);

		// Offline, the gift scene loads but its text is missing from the shown list until the host
		// goes online.
		Run("online no");
		Taps("HackGift", 7);
		Run("wait 0.5");
		Assert.Equal("LolipopPresent", Application.loadedLevelName);
		Assert.DoesNotContain("Lolipop!", Run("show"));
		Assert.Contains("LolipopText: Lolipop!", Run("online yes", "wait 0.1", "show"));

		Run("load Tools");
		// Clearing removes saved keys such as pic0 and returns to the main menu.
		Taps("HackClear", 7);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("pic0"));
	}

	[Fact]
	public void LevelSceneSendsItsBlockToGameSceneAndDebugBlocksShowTheTrack()
	{
		Load("GameScene");
		Run("load LevelTest");
		// One step lets the level scene hand its block name to ApplicationController and reload
		// GameScene, which then places that block among its active ones.
		Engine.Step();
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal("LevelTest", ApplicationController.levelBlockTest);
		LevelBlocksNew level = (LevelBlocksNew)UnityEngine.Object.FindObjectOfType(typeof(LevelBlocksNew));
		Assert.Contains(level.activeBlocks.Cast<Block>(), b => b.name == "LevelTest");
		Run("wait 6");
		// The static name is cleared before the assertions so that a failure cannot leave it set
		// for later tests.
		ApplicationController.levelBlockTest = null;
		// After 6 s the debug labels name the last block and list the current ones, each followed
		// by a dash.
		Assert.Matches("^Last: \\w+$", Text("DebugLast"));
		Assert.Matches("^Cur: (\\w+ - )+$", Text("DebugCur"));
	}

	[Fact]
	public void TouchDemoObjectsSplitSpawnSlideTurnBumpAndCopyColour()
	{
		Load("TouchDemo");
		// The background cube turns RotationSpeed (1) turns a second: 12 degrees a frame.
		Transform background = Named("BackgroundCube").transform;
		Quaternion turned = background.rotation;
		Engine.Step();
		// Two rotations an angle a apart have a quaternion dot of plus or minus cos(a/2), so 12
		// degrees in one frame gives cos 6°; that is 1 turn a second at the host's 1/30 s frame
		// time.
		Near((float)Math.Cos(6 * Math.PI / 180), Math.Abs(Quaternion.Dot(turned, background.rotation)), 0.0001f);
		Run("tap Cube", "tap Floor", "drag Side 0 2", "wait 1", "press SideButton", "press Bump");
		GameObject cubes = Named("Cubes");
		// The tapped cube splits into 8 pieces at half scale, and inactive pieces are counted too.
		Assert.Equal(8, cubes.GetComponentsInChildren<Breaker>(true).Length);
		Assert.All(cubes.GetComponentsInChildren<Breaker>(true), b => Assert.Equal(Vector3.one * 0.5f, b.transform.localScale));
		Transform spawned = Named("Container").transform.GetChild(0);
		Assert.Equal(new Vector3(3, 2, 0), spawned.position);
		Assert.Equal(Vector3.one, spawned.localScale);
		Near(2, Named("Side").transform.localPosition.y);
		Near(0.92f, Named("SideButton").transform.localPosition.y, 0.001f);
		Near(0.7f, Named("Bump").transform.localScale.x, 0.001f);

		// Releasing lets the button and the bump go back to rest, and holding Button for 1 s turns
		// Cubes a quarter turn, 90 degrees about y.
		Run("release SideButton", "release Bump", "hold Button 1", "wait 1");
		Near(90, cubes.transform.eulerAngles.y, 0.1f);
		Near(1, Named("SideButton").transform.localPosition.y, 0.001f);
		Assert.Equal(Vector3.one, Named("Bump").transform.localScale);
		Assert.Equal(Color.red, Named("Big Cube").renderer.material.color);
		// The null check skips destroyed objects still in the list; by this point the background
		// cube is gone.
		Assert.DoesNotContain(Engine.Objects, o => o != null && o.name == "BackgroundCube");
	}

	[Fact]
	public void SceneryHelpersMoveTurnAndCopyOverAWait()
	{
		Load("Scenery");
		PlayerPrefs.SetString("audio", "true");
		Run("tap ScoreButton", "tap Highlight");
		// The time scale is set to 0 before the wait to show that the scene puts it back to 1
		// within 2 s.
		Time.timeScale = 0;
		Run("wait 2");
		Assert.Equal(1, Time.timeScale);
		// This and the checks after it read where each helper's motion, turn or copy stands once
		// the wait is over.
		Near(0.6f, Named("Sea").renderer.sharedMaterial.mainTextureOffset.x);
		Near(0.5f, Named("Foam").renderer.sharedMaterial.GetTextureOffset("_Texture2").y);
		Vector2 sky = Named("Sky").GetComponent<Skybox>().material.mainTextureOffset;
		Near(0.2f, sky.x);
		Assert.Equal(sky, Named("SkyVR").GetComponent<Skybox>().material.mainTextureOffset);
		Near(186, Named("Windmill").transform.eulerAngles.z, 1);
		Near(0, Vector3.Distance(new Vector3(0, 5, -10).normalized, Named("Billboard").transform.forward), 0.001f);
		Assert.Equal(Vector3.one, Named("Pot").transform.localScale);
		Near(0, Vector3.Distance(new Vector3(0, 10, -2).normalized, Named("Plant").transform.forward), 0.001f);
		Assert.True(Named("Bird").animation["Bird"].time > 0);
		Assert.Equal(1, Named("Flag").animation["Flag"].speed);
		Near(5, Named("Banner").transform.position.x, 0.001f);
		Assert.NotNull(Named("Trick").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("1234", Text("ScoreShadow"));
		Near(-6, Named("ScoreBox").transform.position.x, 0.001f);
		Assert.Equal("SignOn", Named("Sign").renderer.material.mainTexture.name);
		Assert.Equal("Tap", Named("AudioManager").audio.clip.name);
	}

	[Fact]
	public void ChartboostWrapperRoutesAndroidCallsToThePlugin()
	{
		// The call log is shared across tests, so it is emptied first.
		ChartboostAndroid.calls.Clear();
		ChartBoostBindingZalvedor.init("app", "sig");
		ChartBoostBindingZalvedor.cacheInterstitial("Menu");
		ChartBoostBindingZalvedor.showInterstitial("FreeCoins");
		ChartBoostBindingZalvedor.cacheMoreApps();
		ChartBoostBindingZalvedor.showMoreApps();
		// Each wrapper call adds one log entry, and the calls made without a location log None.
		Assert.Equal(new[] { "init app", "cacheInterstitial Menu", "showInterstitial FreeCoins", "cacheMoreApps None", "showMoreApps None" }, ChartboostAndroid.calls);
	}

	[Fact]
	public void HackButtonActsOnEverySeventhTap()
	{
		Load("Tools");
		// Six taps do nothing, and the seventh unlocks picture 0.
		Taps("HackShapes", 6);
		Assert.False(ApplicationController.isActivePicture(0));
		Taps("HackShapes", 1);
		Assert.True(ApplicationController.isActivePicture(0));
		// Once the prefs are cleared, the count has to reach seven again before the button acts.
		PlayerPrefs.DeleteAll();
		Taps("HackShapes", 6);
		Assert.False(ApplicationController.isActivePicture(0));
		Taps("HackShapes", 1);
		Assert.True(ApplicationController.isActivePicture(0));
	}

	[Fact]
	public void FpsMeterShowsEachReadingWithMaxMinMeanAndColour()
	{
		try
		{
			// It is set before loading so that the meter's first reading is 8 FPS.
			Engine.frameTime = 1 / 8f;
			Load("Tools");
			GUIText fps = Named("Fps").guiText;
			// Sets the frame time and steps until the label changes, then joins that reading, its
			// colour and the max, min and mean labels into one string.
			string Reading(float frameTime)
			{
				Engine.frameTime = frameTime;
				string last = fps.text;
				while (fps.text == last)
				{
					Engine.Step();
				}
				return fps.text + " " + fps.material.color + " " + Named("MaxFps").guiText.text + " " + Named("MinFps").guiText.text + " " + Named("MedFps").guiText.text;
			}
			Assert.Equal("8.00 FPS " + Color.red + " Max:8 Min:8 Med:8", Reading(1 / 8f));
			// Readings of 8 and 40 give a max of 40, a min of 8 and a mean of 24; the colour
			// string is escaped because it contains brackets.
			Assert.Matches("^40.00 FPS " + Color.green.ToString().Replace("(", "\\(").Replace(")", "\\)") + " Max:40 Min:8 Med:24", Reading(1 / 40f));
			// Adding a reading of 20 makes the mean 68 / 3 = 22.666…, which begins with 22.66.
			Assert.Matches("^20.00 FPS .* Max:40 Min:8 Med:22.66", Reading(1 / 20f));
			// A 20 FPS reading falls between the red 8 and the green 40 and shows yellow.
			Assert.Equal(Color.yellow, fps.material.color);
			// Paused, the meter goes on reading real frames.
			Engine.frameTime = 1 / 30f;
			Time.timeScale = 0;
			Run("wait 1");
			Assert.StartsWith("30.00 FPS", fps.text);
			// While paused, the mean label must still hold a number.
			Assert.DoesNotContain("NaN", Named("MedFps").guiText.text);
		}
		finally
		{
			// Frame time is static host state, so it goes back to the usual 1/30 s even when an
			// assertion fails.
			Engine.frameTime = 1f / 30f;
		}
	}
}
