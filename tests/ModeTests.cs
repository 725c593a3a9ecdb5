/*
 * Plays GameScene in the downhill and VR modes, then checks the countdown's borrowing and the
 * steering limits. Start loads the menu, sets mode and input through the host's mode command,
 * loads GameScene and waits 2.5 s so the intro is over. Player reads the player singleton's
 * transform and is only meaningful after Start. Steering comes from the host's tilt and look
 * commands, and timing checks poll with Until, which gives false when its condition is not met
 * within the allowed seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The downhill run and the VR run, then the countdown's borrow rule and the steering limits.
public class ModeTests : World
{
	static Transform Player { get { return PlayerBehaviour._instance.transform; } }

	void Start(string mode, string input)
	{
		Load("MainMenu");
		Run("mode " + mode + " " + input, "load GameScene", "wait 2.5");
	}

	[Fact]
	public void DownhillCountsDownStopsAtABlockDieAndEndsWithTimesUp()
	{
		Start("Downhill", "Normal");
		// The timer text is zero-padded, for example 00:59.40, so an ordinal compare after one
		// more second must find it smaller.
		string shown = Text("Time");
		Run("wait 1");
		Assert.StartsWith("00:5", Text("Time"));
		Assert.True(string.CompareOrdinal(Text("Time"), shown) < 0);
		// Downhill shows no points readout.
		Assert.DoesNotContain("Points", Run("show"));

		float z = Player.position.z;
		// A short full left tilt moves the player one lane to -3 and the camera to -1.5.
		Run("tilt -1", "wait 0.5", "tilt 0");
		Assert.Equal(-3, Player.localPosition.x);
		Assert.Equal(-1.5f, Gc.nonVRCamera.transform.position.x);
		// The left lane runs into a block, so the run stops and the downhill detector turns on.
		Assert.True(Until(() => Gc.actualSpeed == 0, 4));
		Assert.True(Gc.downhillDetectorOn);
		// More hits step back to the same place, not a step further each.
		Assert.True(Until(() => Gc.actualSpeed > 0, 2) && Until(() => Gc.actualSpeed == 0, 1));
		// After settling, the player stays stopped for 6 s, between 2.5 and 3.05 units behind
		// where it stood before the hits.
		Assert.False(Until(() => Gc.actualSpeed > 0, 6));
		Assert.InRange(Player.position.z, z - 3.05f, z - 2.5f);
		// Tilting right leaves the blocked lane, the speed returns to the start speed, and the
		// detector turns off.
		Run("tilt 1", "wait 0.5", "tilt 0");
		Assert.True(Until(() => Gc.actualSpeed == Gc.gameStartSpeed, 1.5f));
		Assert.False(Gc.downhillDetectorOn);

		// Setting the clock to 0 min 1 s lets it run out within 2.1 s, ending the run with the
		// text at all zeros.
		Gc.minutes = 0;
		Gc.seconds = 1;
		Assert.True(Until(() => Gc.timesup, 2.1f));
		Assert.True(Gc.gameEnded);
		Assert.Equal("00:00.00", Gc.timeText.text);
		shown = Run("wait 0.1", "show");
		// The show output lists the times-up message and no timer, and the insane ending stays
		// hidden in downhill.
		Assert.Contains("TimesUp: Tempo esgotado!", shown);
		Assert.DoesNotContain("Time:", shown);
		Assert.False(Named("InsaneEnd").activeSelf);
	}

	[Fact]
	public void VrSplitsTheHudChangesLaneOnAHeadRollAndGazeButtonsActAfterTheirDwell()
	{
		Start("Insane", "VR");
		// VR splits the HUD into two half-width viewports, left then right.
		Assert.Equal(new Rect(0, 0, 0.5f, 1), Gc.hudCamera.rect);
		Assert.Equal(new Rect(0.5f, 0, 0.5f, 1), Named("hudCameraStereo").GetComponent<Camera>().rect);
		// The Cardboard object sits under CameraRig with head tracking on. The gaze pointer stays
		// hidden during the run.
		Assert.Same(Named("CameraRig").transform, Named("Cardboard").transform.parent);
		Assert.True(((CardboardHead)UnityEngine.Object.FindObjectOfType(typeof(CardboardHead))).trackRotation);
		Assert.False(Named("GazePointer").activeSelf);

		// A slight roll across zero moves nothing; a quick roll moves a lane; a slow return does not.
		Run("look 0 0 -1", "look 0 0 1", "wait 0.5");
		Assert.Equal(0, Player.localPosition.x);
		Run("look 0 0 20", "look 0 0 10", "look 0 0 0", "wait 0.5");
		Assert.Equal(-3, Player.localPosition.x);
		// Once the run ends the gaze pointer appears, and the continue button comes up within 3.5
		// s.
		Assert.True(Until(() => Gc.gameEnded, 4));
		Assert.True(Named("GazePointer").activeSelf);
		Assert.True(Until(() => Named("ContinueVR").activeInHierarchy, 3.5f));

		Gaze gaze = Gaze.instance;
		// Looking at a button for 1.5 s fills its circle about halfway, and looking away drops it
		// to near zero, so dwell does not add up across looks.
		Run("look -18 0 0", "wait 1.5");
		Assert.InRange(gaze.circle.fillAmount, 0.45f, 0.6f);
		Run("look 18 0 0");
		Assert.InRange(gaze.circle.fillAmount, 0, 0.05f);
		// Holding the second button for about 3.1 s acts on it: skip disappears and the points are
		// saved as the record.
		Run("wait 1.5");
		Assert.True(Named("SkipVR").activeInHierarchy);
		Run("wait 1.6");
		Assert.False(Named("SkipVR").activeInHierarchy);
		Assert.Equal(Gc.points.ToString(), PlayerPrefs.GetInt("Record").ToString());
		// With no button gazed at, the run moves on to the new-highscore scene.
		Run("look 0 0 0", "wait 3.2");
		Assert.Equal("NewHighscore", Application.loadedLevelName);
	}

	[Fact]
	public void TheCountdownBorrowsASecondOrAtZeroSecondsAMinute()
	{
		Start("Downhill", "Normal");
		// From 10 s the next tick shows 00:09. From 2 min 0 s it borrows a minute and shows 01:59
		// without ending the run.
		Gc.seconds = 10;
		Assert.True(Until(() => Text("Time").StartsWith("00:09."), 1.1f));
		Gc.minutes = 2;
		Gc.seconds = 0;
		Assert.True(Until(() => Text("Time").StartsWith("01:59."), 1.1f));
		Assert.False(Gc.timesup);
	}

	[Fact]
	public void TiltAndHeadRollSteerWithinTheSideLimitsAndABlockedSideStopsTilt()
	{
		Start("Downhill", "Normal");
		// A collider at x -1.5, beside the middle lane, blocks the left move, so a left tilt
		// leaves the player at 0.
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(-1.5f, 1.25f, 0);
		Run("wait 0.1", "tilt -1", "wait 0.2");
		Assert.Equal(0, Player.localPosition.x);
		// Right is free. Once the wall is gone, left reaches -3, and the camera takes the stored
		// right, then left, position.
		Run("tilt 1", "wait 0.5");
		Assert.Equal(3, Player.localPosition.x);
		Assert.Equal(Gc.cameraPositionRight, Gc.nonVRCamera.transform.localPosition);
		UnityEngine.Object.Destroy(wall);
		Run("tilt -1", "wait 1");
		Assert.Equal(-3, Player.localPosition.x);
		Assert.Equal(Gc.cameraPositionLeft, Gc.nonVRCamera.transform.localPosition);

		Start("Downhill", "VR");
		// In VR a 20-degree roll holds the player left. Rolling to -20 is partway across after 0.5
		// s and reaches 3 by 2 s.
		Run("look 0 0 20", "wait 1");
		Assert.Equal(-3, Player.localPosition.x);
		Run("look 0 0 -20", "wait 0.5");
		Assert.InRange(Player.localPosition.x, -1.5f, -0.5f);
		Run("wait 1.5");
		Assert.Equal(3, Player.localPosition.x);
	}
}
