using UnityEngine;

// The game's analytics events; the analytics service is outside, so each event is logged.
public class LogEvents {

	public static void LogUnlockGirl(){
		Debug.Log("EVENT UnlockGirl");
	}

	public static void LogCollectedDino(int count){
		Debug.Log("EVENT CollectedDino " + count);
	}

	public static void stopLogTimeLevel(){
		Debug.Log("EVENT TimeLevel end");
	}

	public static void logMoneyLevel(int points, int coins){
		Debug.Log("EVENT MoneyLevel points " + points + " coins " + coins);
	}

	public static void LogLoginInFacebook(){
		Debug.Log("EVENT LoginInFacebook");
	}

	public static void logClickFreeGold(){
		Debug.Log("EVENT ClickFreeGold");
	}

	public static void LogOpenedEgg(){
		Debug.Log("EVENT OpenedEgg");
	}
}
