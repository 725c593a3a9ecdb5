/*
 * Shows the end-of-run screen. Start counts a death, fills the score, star, match coin and totem
 * labels and their shadow copies, and logs the level's time and money. The window drops in with a
 * bounce tween. Two timed coroutines follow: one picks at most one egg popup, and one decides
 * whether to show the sign-up form.
 */
using UnityEngine;
using System.Collections;

public class DeathHudBehaviour : MonoBehaviour {
	
	public TextMesh points;
	public TextMesh pointsShadow;
	
	public TextMesh coins;
	public TextMesh coinsShadow;
	
	public TextMesh currentCoins;
	public TextMesh currentCoinsShadow;
	
	public TextMesh idol;
	public TextMesh idolShadow;
	
	public GameObject window;
	public GameObject charMan;
	public GameObject charGirl;
	public GameObject userRecords;
	
	public GameObject popUpNovoOvo ;
	public GameObject popUpNinhoCheio ;
	public GameObject popUpOvoChocado ;
	public GameObject popUpForm ;
	public AudioSource bgMusic;
	
	
	// Use this for initialization
	void Awake () {
		if(!ApplicationController.instance.GetMusicOn()){
			bgMusic.mute = true;
		}
		// Starts the window 72 units above its rest spot so the tween in SetHud can drop it to y =
		// 0.
		window.transform.localPosition = new Vector3(0,72,0);
	}
	
	void Start () {
		ApplicationController.instance.IncDeathCount();
		SetHud ();
		LogEvents.stopLogTimeLevel();
		LogEvents.logMoneyLevel(ApplicationController.instance.GetMatchPoints(),ApplicationController.instance.GetMatchCoins());
		popUpForm.SetActive(false);
	
	}
	
	
	void Update () {
		
	}
	
	private void SetHud(){
		// Restores normal time, because the tween and the WaitForSeconds delays below use scaled
		// time and would stall at timeScale 0.
		Time.timeScale = 1;
		if(window != null){
			iTween.MoveTo(window,iTween.Hash("y",0,"islocal",true,"time",1f,"easetype","easeOutBounce"));
		}
		
		points.text =  ApplicationController.instance.GetMatchPoints().ToString();
		pointsShadow.text = points.text;
		
		coins.text = ApplicationController.instance.GetTotalStars().ToString();
		coinsShadow.text = coins.text;
		
		currentCoins.text = ApplicationController.instance.GetMatchCoins().ToString();
		currentCoinsShadow.text = currentCoins.text;
		
		idol.text = ApplicationController.instance.GetSpecialCoinCount().ToString();
		idolShadow.text = idol.text;
		
		currentCoins.text = ApplicationController.instance.GetMatchCoins().ToString();
		currentCoinsShadow.text = currentCoins.text;
		
		
		ShowEggAlerts();
		
	}
	
	private void MsgFacebookDone(){
		Debug.Log("RECEIVED FACE DONE");
		StartCoroutine("ShowPopUp");
	}
	
	/// <summary>
	/// Shows the form when the player has at least 500 stars or 3 deaths, has not signed it and has
	/// a network. Resetting the death count means that, for example, after 3 deaths the form waits
	/// another 3 deaths unless the stars rule holds.
	/// </summary>
	private IEnumerator ShowPopUp(){
		yield return new WaitForSeconds(1.0f);
		if(ApplicationController.instance.GetTotalStars() >= 500 ||
		   ApplicationController.instance.GetDeathCount() >= 3
		   ){
			if(ApplicationController.instance.SignedForm() == false
			   && Application.internetReachability != NetworkReachability.NotReachable){
				ApplicationController.instance.ResetDeathCount();
				popUpForm.SetActive(true);
				yield break;
			}
		}
		
		popUpForm.SetActive (false);
	}
	
	/// <summary>
	/// Checks in priority order, so at most one popup appears: a collectable gift egg first, then a
	/// hatchable egg, then full nests. A popup appears at 2 s and all three are hidden at 8 s.
	/// </summary>
	private IEnumerator ShowAlert(){
		yield return new WaitForSeconds(2.0f);
		if(ApplicationController.instance.CheckGiftCollect()){
			popUpNovoOvo.SetActive(true);
			popUpNovoOvo.GetComponent<Animation>().Play("popUpEggStart");
		} else if(ApplicationController.CanOpenEgg()){
			popUpOvoChocado.SetActive(true);
			popUpOvoChocado.GetComponent<Animation>().Play("popUpEggStart");
		} else if(!ApplicationController.AvailableNests()){
			popUpNinhoCheio.SetActive(true);
			popUpNinhoCheio.GetComponent<Animation>().Play("popUpEggStart");
		}
		
		yield return new WaitForSeconds(6f);
		popUpNinhoCheio.SetActive(false);
		popUpNovoOvo.SetActive(false);
		popUpOvoChocado.SetActive(false);
	}
	
	public void ShowEggAlerts(){
		StartCoroutine("ShowAlert");
	}
	
	/// <summary>
	/// Runs on every enable; on the first one it runs before Start, which calls SetHud again.
	/// </summary>
	void OnEnable(){
		SetHud();
	}
}
