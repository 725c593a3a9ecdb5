/*
 * Exercises the egg farm, the egg opening scene, the Dinoteca and the picture book by seeding
 * PlayerPrefs, driving scenes through Run commands and asserting which objects are active, what
 * their texts read and what prefs hold afterwards. Farm prepares nests and the special-coin
 * balance before EggsFarm loads, NewEgg loads the opening scene directly so a test can set its
 * odds before it runs, and Swipe feeds a drag straight into a slider's gesture. Prices seen in the
 * asserts are 5 to buy an egg, 20 to unlock a nest and 10 to open an egg at once.
 */
using System;
using System.Linq;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

public class EggTests : World
{
	/// <summary>
	/// First throws when no object has that name, and takes the first one when several share it.
	/// </summary>
	static GameObject Go(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	void Farm(int specialCoins, params string[] nests)
	{
		Load("MainMenu");
		// Pins the open time to 60–61 seconds so the countdown texts checked below (00:58 or 00:59
		// after one second) are predictable.
		ApplicationController.instance.minTimeToOpenEgg = 60;
		ApplicationController.instance.maxTimeToOpenEgg = 61;
		PlayerPrefs.SetInt("specialCoin", specialCoins);
		for (int i = 0; i < nests.Length; i++)
		{
			// A null entry leaves nest i locked with no key written; an empty string unlocks it as
			// a free nest, as nests 0 and 1 show in NestsShowLockedFreeAndTimeLeftAndPaidActions.
			if (nests[i] != null)
			{
				ApplicationController.UnlockNest(i);
				PlayerPrefs.SetString("NestEgg" + i, nests[i]);
			}
		}
		Run("load EggsFarm", "wait 0.1");
	}

	static void Swipe(string name, float x0, float x1)
	{
		// The states must go Began, Changed, Ended with the position moved in between; only x
		// varies, so Swipe(name, 300, 100) is a 200-pixel drag to the left.
		SimpleTapGesture g = Go(name).GetComponent<SimpleTapGesture>();
		g.ScreenPosition = new Vector2(x0, 0);
		g.SetState(Gesture.GestureState.Began);
		g.ScreenPosition = new Vector2(x1, 0);
		g.SetState(Gesture.GestureState.Changed);
		g.SetState(Gesture.GestureState.Ended);
	}

	[Fact]
	public void BoughtEggCountsDownAndOpensIntoNewEgg()
	{
		Farm(12);
		Run("tap Buy2");
		Assert.Equal("Comprar um ovo?", Text("PopUpText"));
		Assert.Equal("5", Text("PopUpPrice"));
		Run("tap Accept", "wait 1");
		// 12 coins less the price of 5 leave 7.
		Assert.Equal(7, PlayerPrefs.GetInt("specialCoin"));
		Assert.Matches("^00:5[89]$", Text("Time2"));
		Assert.False(Go("Buy2").activeSelf);
		Run("wait 60");
		Assert.Equal("Abrir", Text("Time2"));
		Run("tap Egg2");
		Assert.Equal("NewEgg", Application.loadedLevelName);
		// Opening the ready egg empties nest 2 again.
		Assert.Equal("", PlayerPrefs.GetString("NestEgg2"));
	}

	[Fact]
	public void AGiftEggWhenOnlyLockedNestsAreEmptyIsNotCountedAndTheResultsSayTheNestsAreFull()
	{
		Load("MainMenu");
		Run("load GameScene", "wait 0.1");
		// With the arguments given, the two calls must raise gift to 1 and leave eggCollected at
		// 0, as the next assert expects.
		PlayerBehaviour._instance.CountCoin(1, false, true);
		PlayerBehaviour._instance.CountCoin(1, false, true);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("gift"), PlayerPrefs.GetInt("eggCollected")));
		// Nest 2 must still hold something and no NestEgg-1 key may appear, which is how the test
		// sees that the gift found no nest.
		Assert.NotEqual("", PlayerPrefs.GetString("NestEgg2"));
		Assert.False(PlayerPrefs.HasKey("NestEgg-1"));
		Run("load End_Game_Skate", "wait 2.1");
		Assert.True(Go("PopUpNestsFull").activeSelf);
	}

	[Fact]
	public void NestsShowLockedFreeAndTimeLeftAndPaidActions()
	{
		// Nest 0 stays locked, nest 1 is free, nest 2 opens 90 seconds from now and nest 3 was
		// ready 5 seconds ago.
		Farm(40, null, "", DateTime.Now.AddSeconds(90).ToString(), DateTime.Now.AddSeconds(-5).ToString());
		Assert.True(Go("Lock0").activeSelf);
		Assert.False(Go("Buy0").activeSelf);
		Assert.True(Go("Buy1").activeSelf && !Go("Lock1").activeSelf && !Go("Egg1").activeSelf);
		// About 90 seconds less the short wait is left, so the text reads 01:2x.
		Assert.Matches("^01:2\\d$", Text("Time2"));
		Assert.True(Go("OpenNow2").activeSelf);
		Assert.Equal("Abrir", Text("Time3"));
		Assert.False(Go("OpenNow3").activeSelf);
		// An egg still counting down does not open, so the scene stays EggsFarm.
		Run("tap Egg2");
		Assert.Equal("EggsFarm", Application.loadedLevelName);

		Run("tap Lock0", "tap Accept", "wait 0.1");
		// Unlocking nest 0 costs 20, taking 40 to 20; opening nest 2 at once then costs 10,
		// leaving 10.
		Assert.Equal(20, PlayerPrefs.GetInt("specialCoin"));
		Assert.True(Go("Buy0").activeSelf);
		Run("tap OpenNow2", "tap Accept");
		Assert.Equal(10, PlayerPrefs.GetInt("specialCoin"));
		Assert.Equal("NewEgg", Application.loadedLevelName);

		// A gift caught in a run lands in the first free unlocked nest.
		ApplicationController.instance.IncGiftCount();
		// Nest 0, unlocked just above, is the first free unlocked nest, so the gift's timer starts
		// there with most of its 60–61 seconds left.
		Assert.True(ApplicationController.GetCurrentTimeEgg(0) > 58);
		Assert.Equal("", PlayerPrefs.GetString("NestEgg2"));
	}

	[Fact]
	public void ShortBalanceOpensBuyTotens()
	{
		// Four coins are below every price, so each paid action shows its own shortage panel
		// instead of PopUp.
		Farm(4, null, null, DateTime.Now.AddSeconds(90).ToString());
		Run("tap Lock0");
		Assert.False(Go("PopUp").activeSelf);
		Assert.True(Go("ShortNest").activeInHierarchy);
		Run("tap Close", "tap OpenNow2");
		Assert.True(Go("ShortOpenNow").activeInHierarchy && !Go("ShortNest").activeSelf);
		Run("tap Close");
		// Clearing nest 2 and reloading turns it into a free nest, whose Buy2 then needs 5 coins.
		PlayerPrefs.DeleteKey("NestEgg2");
		Run("load EggsFarm", "wait 0.1", "tap Buy2");
		Assert.True(Go("ShortEgg").activeInHierarchy);
		Assert.Equal(4, PlayerPrefs.GetInt("specialCoin"));
	}

	static GiftScene NewEgg()
	{
		Engine.LoadScene("NewEgg");
		// The scene is returned before any wait so its dinoProb and thunderProb can be set before
		// the egg opens.
		return (GiftScene)UnityEngine.Object.FindObjectOfType(typeof(GiftScene));
	}

	[Fact]
	public void EggOpensIntoAPictureShownAfterTheSpedUpWait()
	{
		Load("MainMenu");
		NewEgg().dinoProb = 1;
		Run("wait 0.1");
		// Single throws unless exactly one of pictures 0 to 7 was activated.
		int pic = Enumerable.Range(0, 8).Single(ApplicationController.isActivePicture);
		Assert.True(Go("Picture" + pic).activeSelf);
		// The text counts from 1, so picture index 2 reads "Figurinha 3".
		Assert.Equal("Figurinha " + (pic + 1), Text("Prize"));
		Assert.False(Go("Prize").GetComponent<MeshRenderer>().enabled || Go("TouchToContinue").activeSelf);
		Run("tap SpeedUp");
		// SpeedUp triples the time scale, and 0.7 seconds later it is back at 1 with
		// TouchToContinue shown.
		Assert.Equal(3, Time.timeScale);
		Run("wait 0.7");
		Assert.True(Go("TouchToContinue").activeSelf && !Go("SpeedUp").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Run("wait 4");
		Assert.True(Go("Prize").GetComponent<MeshRenderer>().enabled);
		Run("tap TouchToContinue");
		Assert.Equal("EggsFarm", Application.loadedLevelName);
	}

	[Fact]
	public void SpecialDinoGivesTheGoldenEggAndAFullBookAnotherPrize()
	{
		Load("MainMenu");
		// Owning dino 5 before opening makes the egg golden and gives picture 5, which must not be
		// active yet.
		PlayerPrefs.SetInt("dino5", 1);
		GiftScene gift = NewEgg();
		Run("wait 0.1");
		Assert.Same(gift.eggGold, Go("EggTop").GetComponent<MeshRenderer>().material);
		Assert.True(Go("Picture5").activeSelf && ApplicationController.instance.SawSpecialDino());
		Assert.Equal("Figurinha 6", Text("Prize"));
		Assert.False(ApplicationController.isActivePicture(5));

		// With all 8 pictures active and both odds at 1, the prize becomes one thunder power-up in
		// a normal egg.
		for (int i = 0; i < 8; i++)
		{
			ApplicationController.ActivePicture(i);
		}
		gift = NewEgg();
		gift.dinoProb = gift.thunderProb = 1;
		Run("wait 0.1");
		Assert.Same(gift.eggNormal, Go("EggTop").GetComponent<MeshRenderer>().material);
		Assert.True(Go("Thunder").activeSelf);
		Assert.Equal("1 raio", Text("Prize"));
		Assert.Equal(1, ApplicationController.instance.GetRaioPowerUp());
	}

	[Fact]
	public void DinotecaMarksOwnedDinosAndSlides()
	{
		Load("MainMenu");
		PlayerPrefs.SetInt("dino1", 1);
		PlayerPrefs.SetInt("dino5", 1);
		Run("load Dinoteca", "wait 0.1");
		DinoBehaviour[] cards = Engine.Objects.Select(o => o.GetComponent<DinoBehaviour>()).Where(d => d != null).ToArray();
		// Dinos 1 and 5 are owned, so only cards 1 and 5 show their image.
		Assert.Equal(new[] { false, true, false, false, false, true }, cards.Select(c => c.imageDinoToShow.enabled));
		Assert.Equal("Triceratops", cards[1].nameDinoColor1.text);
		Assert.True(cards[5].exclusiveBanner.activeSelf && !cards[5].formBanner.activeSelf);
		Assert.False(cards[0].exclusiveBanner.activeSelf || cards[0].formBanner.activeSelf);
		Assert.Equal("1 / 6", Text("DinoCount"));
		Run("tap Next", "wait 1");
		Assert.Equal("2 / 6", Text("DinoCount"));
		Assert.True(Go("Row").transform.position.x < -15);
		// The drags from 300 to 100 and from 300 to 280 together move the count from 2 to 3 only.
		Swipe("DinoSlider", 300, 100);
		Run("wait 0.1");
		Swipe("DinoSlider", 300, 280);
		Run("wait 0.1");
		Assert.Equal("3 / 6", Text("DinoCount"));
		// A 200-pixel drag to the right goes back one card.
		Swipe("DinoSlider", 100, 300);
		Run("wait 0.1");
		Assert.Equal("2 / 6", Text("DinoCount"));
	}

	[Fact]
	public void BookShowsFoundPicturesAndTurnsPages()
	{
		Load("MainMenu");
		// Pictures 0 to 2 found make Skate1 read "liberado" with an RGB page background, while
		// Skate2 stays "bloqueado" in BW.
		ApplicationController.ActivePicture(0);
		ApplicationController.ActivePicture(1);
		ApplicationController.ActivePicture(2);
		Run("load Book", "wait 0.1");
		Assert.Equal("liberado", Text("Skate1"));
		Assert.Equal("RGB", Go("PageBg1").GetComponent<MeshRenderer>().sharedMaterial.shader.name);
		Assert.True(Go("Picture2").activeSelf && !Go("Picture3").activeSelf);
		Assert.Equal("bloqueado", Text("Skate2"));
		Assert.Equal("BW", Go("PageBg2").GetComponent<MeshRenderer>().sharedMaterial.shader.name);
		Assert.Equal("1 / 4", Text("PageCount"));
		Assert.False(Go("Previous").activeSelf);
		Run("tap Next");
		Assert.Equal("2 / 4", Text("PageCount"));
		// A 60-pixel drag to the left turns one page, from 2 to 3 of 4.
		Swipe("BookSlider", 100, 40);
		Run("wait 1");
		Assert.Equal("3 / 4", Text("PageCount"));
		Assert.True(Go("Pages").transform.position.x < -35);
		Swipe("BookSlider", 40, 100);
		Run("wait 0.1");
		Assert.Equal("2 / 4", Text("PageCount"));
	}
}
