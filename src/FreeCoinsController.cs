/*
 * Performs each free-coin action of the store and adds its reward to the total stars through
 * ApplicationController. Like, post, Twitter and invite pay once each, tracked by a PlayerPrefs
 * flag set to 1; a video pays every time it is shown, and the form only opens. The Has methods
 * read the same flags.
 */
using UnityEngine;

// Does the free-coin actions of the store and grants their coins; the social ones pay once, remembered in PlayerPrefs.
public class FreeCoinsController : MonoBehaviour {

	public int valueLikeFacebook;
	public int valueAddFriend;
	public int valuePostFaceBook;
	public int valueWatchMovie;
	public int valueFollowTwitter;

	public string facebookPageUrl = "http://www.facebook.com/examplestudio/";
	public string twitterUrl = "https://twitter.com/examplestudio";
	public GameObject form;

	public void ActiveItem(typeFreeCoin type){
		// Looked up on every call; only post and invite use it.
		FacebookController fb = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		switch(type){
		case typeFreeCoin.Like:
			EtceteraBindingZalvedor.showWebView(facebookPageUrl);
			GrantOnce("freeCoinLike", valueLikeFacebook);
			break;
		case typeFreeCoin.Post:
			fb.PostScoreInTimeLine(ApplicationController.instance.GetRecord());
			GrantOnce("freeCoinPost", valuePostFaceBook);
			break;
		case typeFreeCoin.Twitter:
			EtceteraBindingZalvedor.showWebView(twitterUrl);
			GrantOnce("freeCoinTwitter", valueFollowTwitter);
			break;
		case typeFreeCoin.ViewVideo:
		case typeFreeCoin.ViewVideoFree:
			// The video shows and pays only when some network is reachable.
			if(Application.internetReachability != NetworkReachability.NotReachable){
				ChartBoostBindingZalvedor.showInterstitial("FreeCoins");
				Grant(valueWatchMovie);
			}
			break;
		case typeFreeCoin.AddFriend:
			fb.InvitePlayer();
			GrantOnce("freeCoinInvite", valueAddFriend);
			break;
		case typeFreeCoin.Formulary:
			if(!ApplicationController.instance.SignedForm())
				form.SetActive(true);
			break;
		}
	}

	public bool HasLikeInFacebook(){
		return PlayerPrefs.GetInt("freeCoinLike") == 1;
	}

	public bool HasInviteFriends(){
		return PlayerPrefs.GetInt("freeCoinInvite") == 1;
	}

	public bool HasPostInFacebook(){
		return PlayerPrefs.GetInt("freeCoinPost") == 1;
	}

	public bool HasFollowInTwitter(){
		return PlayerPrefs.GetInt("freeCoinTwitter") == 1;
	}

	/// <summary>
	/// The flag is set before paying, so a second call returns at once.
	/// </summary>
	void GrantOnce(string key, int coins){
		if(PlayerPrefs.GetInt(key) == 1)
			return;
		PlayerPrefs.SetInt(key, 1);
		Grant(coins);
	}

	void Grant(int coins){
		ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + coins);
		// Saving persists both the flag and the new total.
		PlayerPrefs.Save();
	}
}
