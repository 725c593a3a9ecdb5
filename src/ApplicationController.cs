/*
 * Keeps the game's persistent player state in PlayerPrefs and serves it through one
 * scene-surviving component that other code reaches via the lazy `instance` property. The state
 * covers settings, currencies, power-ups, unlocks, missions and record posting. Egg nests form the
 * largest part: each nest key holds either an empty string or the date its egg may open. Filling a
 * nest (`IncGiftCount`, `SetNewEgg`), polling it (`GetCurrentTimeEgg`, `CanOpenEgg`) and clearing
 * it (`OpenEgg`) all go through that one key per nest, gated by a separate lock flag per nest.
 */
using UnityEngine;
using System;

public class ApplicationController : MonoBehaviour {

	public	enum	GameMode			{ Insane, Downhill }
	public enum Characters 			{ Boy, Girl, None} 
	public enum GameInput			{ Normal, VR }
	
	public	Characters selectedChar;
	public	GameMode gameMode;
	public	GameInput	gameInput;
	/// <summary>
	/// Nest ids run from 0 to totalNests - 1 in every nest loop below.
	/// </summary>
	public	int totalNests = 4;
	/// <summary>
	/// Seconds, used as the integer range for a new egg's delay; Unity's integer Random.Range
	/// excludes the maximum.
	/// </summary>
	public int minTimeToOpenEgg;
	public int maxTimeToOpenEgg;
	public int promoVideoCounter = 4;

	private bool requestOpenByFarm;
	public static bool storeAbCoins = false;
	
	public static string levelBlockTest;
	
	public float minPointsToRecord;

	public GameObject loadingPopUp;

	//SINGLETON
	private static ApplicationController _instance = null;
	/// <summary>
	/// Returns the cached component, else the first one found in the scene, else a new GameObject
	/// carrying one, so callers never need a scene reference.
	/// </summary>
	public static ApplicationController instance
	{
		get
		{
	  		if(_instance == null)
		  	{
				_instance = FindObjectOfType(typeof(ApplicationController)) as ApplicationController;

				if(_instance == null)
				{
					_instance = new GameObject("AUTO ApplicationController").AddComponent<ApplicationController>();
					if(_instance == null)
				  	{
				 		Debug.LogWarning("StoreManager Class was NOT instantiate!!");
				  	}
				  	else
				  	{
				 		Debug.Log("StoreManager Class was AUTO instantiate!!");
				  	}
				}
			}
		return _instance;
		}
	}
	
	void Start () {

		// An absent key reads as 0, so this block runs only on a first launch and wipes any older
		// prefs before marking the launch.
		if(PlayerPrefs.GetInt("firstTime") == 0)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("firstTime", 1);
			PlayerPrefs.Save();


			// Nest 2 is the only nest opened by default; every other nest stays locked until
			// UnlockNest is called for it.
			UnlockNest(2);
			SetAudio(true);
			SetQuality(true);
			SetMusic(true);
		}

		Time.timeScale = 1;
		// Keeps this object across scene loads, which is why OnLevelWasLoaded can hide a loading
		// popup shown in the previous scene.
		DontDestroyOnLoad(gameObject);

		if(loadingPopUp != null)
		{
			loadingPopUp.SetActive(false);
		}
	}

	public void ShowLoading()
	{
		if(loadingPopUp != null)
		{
			loadingPopUp.SetActive(true);
		}
	}

	void OnLevelWasLoaded()
	{
		if(loadingPopUp != null)
		{
			loadingPopUp.SetActive(false);
		}
	}

	public void SetSkate(int skate)
	{
		PlayerPrefs.SetInt("skate", skate);
	}

	public int GetSkate()
	{
		return PlayerPrefs.GetInt("skate");
	}

	/// <summary>
	/// Returns the counter's value from before the increment, then wraps it once it passes 5, so
	/// successive calls yield 0,1,2,3,4,5,0 and so on.
	/// </summary>
	public int GetTutorial()
	{
		int t = PlayerPrefs.GetInt("tutorial");
		PlayerPrefs.SetInt("tutorial", PlayerPrefs.GetInt("tutorial") + 1);

		if(PlayerPrefs.GetInt("tutorial") > 5)
		{
			PlayerPrefs.SetInt("tutorial", 0);
		}

		return t;
	}

	public int GetCharPrice(Characters c)
	{
		return 0;
	}
	
	public void UnlockChar(Characters unlockChar)
	{
		PlayerPrefs.SetString(unlockChar.ToString(),"unlocked");	
	}
	
	public void UnlockChar(int id)
	{
	}
	
	public bool IsCharacterLocked(Characters c)
	{
		return false;
	}	
	
	public void SelectChar(Characters character)
	{
		selectedChar = character;
	}	
	
	public Characters GetSelectChar()
	{
		return selectedChar;
	}

	public bool ShowMissions()
	{
		// True only while the girl is still locked and the mission-menu flag is 1.
		return !UnlockedGirl() && PlayerPrefs.GetInt("showMissionsMenu") == 1;
	}

	public void SwapShowMission()
	{
		// Any value other than 0 is flipped to 0, so the flag ends up as 0 or 1.
		if(PlayerPrefs.GetInt("showMissionsMenu") == 0)
		{
			PlayerPrefs.SetInt("showMissionsMenu", 1);
		}
		else
		{
			PlayerPrefs.SetInt("showMissionsMenu", 0);
		}
	}

	public void UnlockGirl()
	{
		if(!UnlockedGirl())
		{
			PlayerPrefs.SetInt("unlockGirl", 1);
			LogEvents.LogUnlockGirl();
		}
	}

	public bool UnlockedGirl()
	{
		return PlayerPrefs.GetInt("unlockGirl") == 1;
	}

	public bool CompletedMissionCoins()
	{
		// Needs strictly more than 300, so exactly 300 stars does not complete the mission.
		return GetTotalStars() > 300;
	}

	public bool CompletedMissionForm()
	{
		return SignedForm();
	}

	public bool CompletedMissionFacebook()
	{
		FacebookController fBook = (FacebookController) FindObjectOfType(typeof(FacebookController));
		return fBook.loggedIn;
	}

	public int GetDeathCount()
	{
		return PlayerPrefs.GetInt("deathCount");
	}

	public void IncDeathCount()
	{
		PlayerPrefs.SetInt("deathCount", GetDeathCount() + 1);
	}

	public void ResetDeathCount()
	{
		PlayerPrefs.SetInt("deathCount", 0);
	}

	public bool SignedForm()
	{
		return PlayerPrefs.GetInt("signedForm") == 1;
	}

	public void SignForm()
	{
		PlayerPrefs.SetInt("signedForm", 1);
	}

	public void SetRequestGetCoins(bool request)
	{
		storeAbCoins = request;
	}

	public bool GetRequestGetCoins()
	{
		return storeAbCoins;
	}

	/// <summary>
	/// Settings are stored as the strings "true" and "false"; the getters compare against "true",
	/// so an unset key reads as off.
	/// </summary>
	public void SetMusic(bool music)
	{
		string m = "";
		if(music)
		{
			m = "true";
		}
		else
		{
			m = "false";
		}
		PlayerPrefs.SetString("music",m);
	}
	
	public void SetQuality(bool quality)
	{
		string q = "";
		if(quality)
		{
			q = "true";
		}
		else
		{
			q = "false";
		}
		PlayerPrefs.SetString("quality",q);
	}

	public void SetAudio(bool audio)
	{
		string a = "";
		if(audio)
		{
			a = "true";
		}
		else
		{
			a = "false";
		}
		PlayerPrefs.SetString("audio",a);
	}

	public void SetRecord(int record)
	{
		PlayerPrefs.SetInt("Record",record);
	}
	
	public int GetRecord()
	{
		return PlayerPrefs.GetInt("Record");
	}

	public bool GetAudioOn()
	{
		return PlayerPrefs.GetString("audio").Equals("true");
	}
	
	public bool GetMusicOn()
	{
		return PlayerPrefs.GetString("music").Equals("true");
	}
	
	public bool GetQualityOn()
	{
		if(PlayerPrefs.GetString("quality") == "true")
		{
			return true;
		}
		return false;
	}
	
	public int GetPterodatiloPowerUp()
	{
		return PlayerPrefs.GetInt("pterodatilo");	
	}

	public int GetRaioPowerUp()
	{
		return PlayerPrefs.GetInt("raio");
	}

	public int GetDoubleCoinsPowerUp()
	{
		return PlayerPrefs.GetInt("doubleCoins");
	}
	public int GetMagnetPowerUp()
	{
		return PlayerPrefs.GetInt("magnet");
	}
	public int GetPimentaPowerUp()
	{
		return PlayerPrefs.GetInt("pimenta");
	}
	public int GetGiftCount()
	{
		return PlayerPrefs.GetInt("gift");
	}

	public int GetSpecialCoinCount()
	{
		return PlayerPrefs.GetInt("specialCoin");
	}

	public int GetTotalStars()
	{
		return PlayerPrefs.GetInt("totalStars");
	}

	public void SetTotalStars(int total)
	{
		PlayerPrefs.SetInt("totalStars", total);
	}

	public void IncGiftCount()
	{
		// The gift is counted only if a free, unlocked nest exists, which also guarantees that
		// SetNewEgg below finds a nest id.
		if(CanSetNewEgg())
		{
			PlayerPrefs.SetInt("gift", GetGiftCount() + 1);
			SetNewEgg();
		}
	}

	
	//control eggs collect
	public void GiftCollect()
	{
		PlayerPrefs.SetInt("eggCollected", 1);
	}

	public void GiftNotCollected()
	{
		PlayerPrefs.SetInt("eggCollected", 0);
	}

	public bool CheckGiftCollect()
	{
		return PlayerPrefs.GetInt("eggCollected") == 1;
	}//end

	public void IncSpecialCoinCount()
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() + 1);
	}

	public void IncSpecialCoinCount(int amount)
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() + amount);
	}

	/// <summary>
	/// Subtracts with no lower bound.
	/// </summary>
	public void DecGiftCount(int count)
	{
		PlayerPrefs.SetInt("gift", GetGiftCount() - count);
	}

	public void SpecialCoinCountPlus(int count)
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() + count);
	}

	public void DecSpecialCoinCount(int count)
	{
		PlayerPrefs.SetInt("specialCoin", GetSpecialCoinCount() - count);
	}
	
	public void SetPterodatiloPowerUp(int valor)
	{
		PlayerPrefs.SetInt("pterodatilo", valor);
	}
	
	public void SetRaioPowerUp(int valor)
	{
		PlayerPrefs.SetInt("raio", valor);
	}
	
	public void SetDoubleCoinsPowerUp(int valor)
	{
		PlayerPrefs.SetInt("doubleCoins", valor);
	}
	public void SetMagnetPowerUp(int valor)
	{
		PlayerPrefs.SetInt("magnet", valor);
	}	
	public void SetPimentaPowerUp(int valor)
	{
		PlayerPrefs.SetInt("pimenta", valor);	
	}

	public void SetMatchCoins(int coins)
	{
		PlayerPrefs.SetInt("matchCoins", coins);
	}

	public int GetMatchCoins()
	{
		return PlayerPrefs.GetInt("matchCoins");
	}

	public void SetMatchPoints(int points)
	{
		PlayerPrefs.SetInt("matchPoints", points);
	}

	public int GetMatchPoints()
	{
		return PlayerPrefs.GetInt("matchPoints");
	}

	public void SetGotRecord(string valor)
	{
		PlayerPrefs.SetString("gotRecord", valor);
	}

	public bool GotRecord()
	{
		// Only the exact string "true" counts as a record.
		return PlayerPrefs.GetString("gotRecord") == "true";
	}

	public static bool HaveNoAds()
	{
		if(PlayerPrefs.GetInt("NoAds") == 1)
		{
			return true;
		}
		return false;
	}

	public void CollectDino(int id)
	{
		// The id is appended to the key, so dino 3 is stored under "dino3".
		PlayerPrefs.SetInt("dino"+id, 1);
		
		int count = 0;

		// Counts collected dinos among ids 0 to 16 for the analytics event.
		for(int i = 0; i < 17; i++)
		{
			if(HaveDino(i))
			{
				count++;
			}
		}

		LogEvents.LogCollectedDino(count);
	}

	public void ViewSpecialDino()
	{
		PlayerPrefs.SetInt("specialDino", 1);
	}

	public bool SawSpecialDino()
	{
		return PlayerPrefs.GetInt("specialDino") == 1;
	}

	public bool HaveDino(int id)
	{
		return PlayerPrefs.GetInt("dino"+id) == 1;
	}

	public static void ActivePicture(int idPicture)
	{
		PlayerPrefs.SetInt("pic" + idPicture, 1);
	}

	public static bool isActivePicture(int idPicture)
	{
		return PlayerPrefs.GetInt("pic" + idPicture) == 1;
	}

	/// <summary>
	/// Scans all nests; a nest is ready when its stored open time has passed and the nest actually
	/// holds an egg.
	/// </summary>
	public static bool CanOpenEgg()
	{
		for(int i = 0; i < instance.totalNests; i++)
		{
			float currentTime = GetCurrentTimeEgg(i);
			// An empty nest also yields a negative time (see GetCurrentTimeEgg), hence the extra
			// non-empty check.
			if(currentTime <= 0)
			{
				//has a egg
				if(PlayerPrefs.GetString("NestEgg"+i) != String.Empty) 
				{
					return true;
				}
			}
		}

		return false;
	}
	
	public static void SetNewEgg()
	{
		SetNewEgg(GetFreeNestId());
	}

	public static void SetNewEgg(int idNest)
	{
		// Stores the moment the egg may open: with min 60 and max 120, a value between now+60s and
		// now+119s, saved as a date string.
		PlayerPrefs.SetString("NestEgg" + idNest, DateTime.Now.AddSeconds(UnityEngine.Random.Range(instance.minTimeToOpenEgg, instance.maxTimeToOpenEgg)).ToString());
	}

	public static int GetFreeNestId()
	{
		
		// Picks the lowest-numbered nest that is both empty and unlocked; -1 means none qualifies.
		for(int i = 0; i < instance.totalNests; i++)
		{
			if(PlayerPrefs.GetString("NestEgg" + i) == String.Empty && !IsLockedNest(i))
			{
				return i;
			}
		}

		return -1;
	}

	public static bool IsFreeNest(int idNest)
	{
		// Unlike GetFreeNestId, this ignores whether the nest is locked.
		if(PlayerPrefs.GetString("NestEgg" + idNest) == String.Empty)
		{
			return true;
		}

		return false;
	}

	public static void OpenEgg(int idNest)
	{
		// Emptying the key frees the nest, the gift counter drops by one, and the change is saved
		// immediately.
		PlayerPrefs.SetString("NestEgg"+idNest, String.Empty);

		instance.DecGiftCount(1);
		PlayerPrefs.Save();
	}

	public static bool IsLockedNest(int idNest)
	{
		// A missing key reads as 0, so every nest counts as locked until UnlockNest writes 1.
		if(PlayerPrefs.GetInt("LockedNest"+idNest) == 0)
		{
			return true;
		}

		return false;
	}

	public static void UnlockNest(int idNest)
	{
		PlayerPrefs.SetInt("LockedNest" + idNest, 1);
	}

	public static float GetCurrentTimeEgg(int idNest)
	{
		// Left as DateTime's default (year 1) when the nest is empty, so the result is a huge
		// negative number for empty nests.
		DateTime openDate = new DateTime();
		
		if(PlayerPrefs.GetString("NestEgg"+idNest) != String.Empty)
		{
			openDate = DateTime.Parse(PlayerPrefs.GetString("NestEgg"+idNest));
		}
		
		// Positive while the egg is still closed, zero or negative once it may open; e.g. an open
		// time 90 seconds away gives 90.
		return (float) (openDate - DateTime.Now).TotalSeconds;
	}

	public static bool CanSetNewEgg()
	{
		int freeNests = 0;

		for(int i = 0; i < instance.totalNests; i++)
		{
			if(PlayerPrefs.GetString("NestEgg" + i) == String.Empty && !IsLockedNest(i))
			{
				UnityEngine.Debug.Log(PlayerPrefs.GetString("NestEgg" + i));
				freeNests++;
			}
		}

		if(freeNests > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same test as CanSetNewEgg, except that a null string also counts as empty.
	/// </summary>
	public static bool AvailableNests()
	{
		int freeNests = 0;
		
		for(int i = 0; i < instance.totalNests; i++)
		{
			if(String.IsNullOrEmpty(PlayerPrefs.GetString("NestEgg" + i)) && !IsLockedNest(i))
			{
				UnityEngine.Debug.Log(PlayerPrefs.GetString("NestEgg" + i));
				freeNests++;
			}
		}
		
		if(freeNests > 0)
		{
			return true;
		}
		
		return false;
	}

	public bool PostScoreLogic()
	{
		//get the record
		if(GetRecord() < minPointsToRecord)
		{
			return false;
		}

		if(String.IsNullOrEmpty(PlayerPrefs.GetString("lastDateScore")))
		{
			// The time of day is kept too, so the 4-hour gap is measured from the post itself.
			PlayerPrefs.SetString("lastDateScore", DateTime.Now.ToString());
			return true;
		}
		else
		{
			// Allows a post only if the last one is more than 4 hours old; after a post at 10:00,
			// a call at 13:00 returns false and one at 14:30 returns true and moves the stamp.
			if(DateTime.Parse(PlayerPrefs.GetString("lastDateScore")) < DateTime.Now.AddHours(-4))
			{
				PlayerPrefs.SetString("lastDateScore", DateTime.Now.ToString());
				return true;
			}
		}

		return false;
	}

	public void UseSave()
	{
		// Cycles 0, 1, 2 and back to 0: the third use resets the counter instead of storing 3.
		PlayerPrefs.SetInt("saveCount", PlayerPrefs.GetInt("saveCount", 0) + 1);

		if(PlayerPrefs.GetInt("saveCount", 0) >= 3)
		{
			PlayerPrefs.SetInt("saveCount", 0);
		}
	}

	public int GetSaveMeCount()
	{
		UnityEngine.Debug.Log("save count: " + PlayerPrefs.GetInt("saveCount", 0));

		return PlayerPrefs.GetInt("saveCount", 0);
	}

	public int GetVideoPromoNumber()
	{
		return PlayerPrefs.GetInt("videoPromo", 0);
	}

	public void VideoPromoWatched()
	{
		// Wraps at promoVideoCounter; with the default 4 the stored number goes 0,1,2,3,0.
		PlayerPrefs.SetInt("videoPromo", (GetVideoPromoNumber() + 1) % promoVideoCounter);
	}
}
