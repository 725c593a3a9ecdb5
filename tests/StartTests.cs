/*
 * Checks that loading the main menu with no saved data writes the first-run preferences and nest
 * locks, and that a reload shows the saved coin total and record in its labels.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
	[Fact]
	public void FirstRunSetsDefaultsAndMenuShowsRecordAndCoins()
	{
		Load("MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Assert.Equal("true", PlayerPrefs.GetString("audio"));
		Assert.Equal("true", PlayerPrefs.GetString("music"));
		Assert.Equal("true", PlayerPrefs.GetString("quality"));
		Assert.False(ApplicationController.IsLockedNest(2));
		Assert.True(ApplicationController.IsLockedNest(1));

		PlayerPrefs.SetInt("totalStars", 120);
		PlayerPrefs.SetInt("Record", 3456);
		Run("load MainMenu");
		Assert.Equal("120", Text("Coins"));
		Assert.Equal("3456", Text("Record"));
	}
}
