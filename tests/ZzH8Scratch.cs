using UnityEngine;
using Xunit;
public class ZzH8Scratch : World
{
	[Fact]
	public void GiftInRun()
	{
		Load("MainMenu");
		ApplicationController.instance.minTimeToOpenEgg = 60;
		ApplicationController.instance.maxTimeToOpenEgg = 61;
		Run("load GameScene", "wait 1");
		((PlayerBehaviour)Object.FindObjectOfType(typeof(PlayerBehaviour))).CountCoin(1, false, true);
		System.Console.WriteLine("NEST " + PlayerPrefs.GetString("NestEgg2") + " gift " + PlayerPrefs.GetInt("gift"));
	}
}
