/*
 * Drives the store scene through the test host. Each test loads the main menu, writes a coin
 * balance to PlayerPrefs and then opens the store. Results are read back from PlayerPrefs, from
 * object positions and active flags, and from the plugin stubs' logs. The helpers find scene
 * objects by name, fake a vertical swipe on the item list and read local heights, so scrolling,
 * purchases and the free-coin items are all checked against stored values.
 */
using System.Linq;
using Prime31;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

public class StoreTests : World
{
	/// <summary>
	/// Takes the first object in the host's list with that exact name; First throws when none
	/// matches, which fails the test.
	/// </summary>
	static GameObject Go(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	/// <summary>
	/// The balance is written between the two loads so it is already in place when the store scene
	/// starts, and the 0.1 s wait gives that scene time to set itself up.
	/// </summary>
	void Store(int coins)
	{
		Load("MainMenu");
		PlayerPrefs.SetInt("totalStars", coins);
		Run("load Store", "wait 0.1");
	}

	// A drag of dy pixels up the list, then 3 seconds (the host's drag drives pan gestures only).
	static void Drag(float dy)
	{
		// The gesture goes Began at the origin, Changed at (0, dy), then Ended, so the list gets
		// the whole movement as one swipe; the 3 s run lets any fling and easing settle before
		// heights are read.
		SimpleTapGesture g = Go("StoreList").GetComponent<SimpleTapGesture>();
		g.ScreenPosition = Vector2.zero;
		g.SetState(Gesture.GestureState.Began);
		g.ScreenPosition = new Vector2(0, dy);
		g.SetState(Gesture.GestureState.Changed);
		g.SetState(Gesture.GestureState.Ended);
		Engine.Run(3);
	}

	static float Y(string name)
	{
		return Go(name).transform.localPosition.y;
	}

	[Fact]
	public void ListCountsItsItemsFollowsTheDragWithTheThumbFlingsAndEasesBackInsideItsEnds()
	{
		Store(0);
		SwipeScriptItens list = Go("StoreList").GetComponent<SwipeScriptItens>();
		Assert.Equal(5, list.qtdeItens);
		// With 5 items a 50 px drag leaves the list at height 3 and the thumb at -1.5, so the
		// thumb moves half the list's distance the other way.
		Drag(50);
		Assert.Equal(3, Y("Itens"), 2);
		Assert.Equal(-1.5f, Y("ScrollThumb"), 2);
		// Another 150 px comes to rest at the far end, height 4 with the thumb at -2, and -200
		// comes back to the near end at 0.
		Drag(150);
		Assert.Equal(4, Y("Itens"), 2);
		Assert.Equal(-2, Y("ScrollThumb"), 2);
		Drag(-200);
		Assert.Equal(0, Y("Itens"), 2);
		Assert.Equal(0, Y("ScrollThumb"), 2);

		// Opening the free-coin page raises the count to 7 items, and the far end moves out to 8.
		Run("tap GetCoins");
		Assert.Equal(7, list.qtdeItens);
		Drag(300);
		Assert.Equal(8, Y("Itens"), 2);
	}

	[Fact]
	public void BuyingWithEnoughCoinsRaisesTheStoredLevelAndTakesThePrice()
	{
		Store(200);
		// From 200 coins, one magnet and two raio purchases spend exactly the whole balance and
		// leave 0.
		Run("tap BuyMagnet", "tap BuyRaio", "tap BuyRaio");
		Assert.Equal(1, PlayerPrefs.GetInt("magnet"));
		Assert.Equal(2, PlayerPrefs.GetInt("raio"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalStars"));
	}

	[Fact]
	public void PurchaseTheCoinsDontCoverOrPastTheTopLevelChangesNothing()
	{
		// With 199 coins this item's price is not covered, so neither its level nor the balance
		// changes.
		Store(199);
		Run("tap BuyPterodatilo");
		Assert.Equal(0, PlayerPrefs.GetInt("pterodatilo"));
		Assert.Equal(199, PlayerPrefs.GetInt("totalStars"));

		PlayerPrefs.SetInt("totalStars", 1000);
		// At level 5 the item counts as maxed, so even 1000 coins buy nothing.
		PlayerPrefs.SetInt("pimenta", 5);
		Run("tap BuyPimenta");
		Assert.Equal(5, PlayerPrefs.GetInt("pimenta"));
		Assert.Equal(1000, PlayerPrefs.GetInt("totalStars"));
	}

	[Fact]
	public void FreeCoinItemsDoTheirActionGrantTheirCoinsAndShowDone()
	{
		Store(0);
		// The wait lets the page switch finish before Items is checked as hidden.
		Run("tap GetCoins", "wait 0.1");
		Assert.False(Go("Items").activeSelf);
		Assert.Equal("50", Text("LikeCoins"));
		Run("tap Like");
		Assert.Equal("http://www.facebook.com/examplestudio/", EtceteraAndroid.lastWebViewUrl);
		Run("tap Post", "tap Twitter", "tap Invite");
		Assert.Equal("https://twitter.com/examplestudio", EtceteraAndroid.lastWebViewUrl);
		Assert.Contains("Recorde de 0 pontos!", FacebookAndroid.shares.Last().Values);
		Assert.NotEmpty(FacebookAndroid.invites);
		// The four social items pay 275 in all, 50 of it from Like.
		Assert.Equal(275, PlayerPrefs.GetInt("totalStars"));
		foreach (string item in new[] { "Like", "Post", "Twitter", "Invite" })
		{
			Assert.False(Go(item + "Price").activeSelf);
			Assert.True(Go(item + "Done").activeSelf);
			Assert.False(Go(item).GetComponent<MeshRenderer>().enabled);
		}
		Run("tap Video");
		Assert.Equal("showInterstitial FreeCoins", ChartboostAndroid.calls.Last());
		// The video adds 20 more, making 295, while the form item only opens its panel.
		Assert.Equal(295, PlayerPrefs.GetInt("totalStars"));
		Run("tap Form");
		Assert.True(Go("SkateForm").activeSelf);
	}

	[Fact]
	public void SocialCoinsAreGrantedOnceEvenAfterReloadVideoPaysOnlineAndAdsFreeHidesTheFreeVideo()
	{
		Store(0);
		// The second Like pays nothing, so the balance is 50 and not 100.
		Run("tap GetCoins", "tap Like", "tap Like");
		Assert.Equal(50, PlayerPrefs.GetInt("totalStars"));
		PlayerPrefs.SetInt("adsfree", 1);
		// With adsfree set, the reloaded store still marks Like as done and hides the free-video
		// tag.
		Run("load Store", "tap GetCoins", "wait 0.1");
		Assert.True(Go("LikeDone").activeSelf);
		Assert.False(Go("VideoFree").activeSelf);
		Run("tap Like", "online no", "tap Video");
		Assert.Equal(50, PlayerPrefs.GetInt("totalStars"));
		// Offline the video pays nothing; online each of the two taps pays 20, taking 50 to 90.
		Run("online yes", "tap Video", "tap Video");
		Assert.Equal(90, PlayerPrefs.GetInt("totalStars"));
	}
}
