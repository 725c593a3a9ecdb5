/*
 * Runs the egg-opening reward screen. On start it either reveals a golden egg with the special
 * dinosaur picture, the first time the player owns that dinosaur, or rolls a random prize through
 * a fixed chain of chances. Each prize is applied directly to ApplicationController (pictures,
 * thunder power-ups, stars, special coins), and its label is written to texto. Two coroutines then
 * wait timeToWait seconds before showing the label and enabling the touch object, so the reward
 * text and the way forward appear only after the opening delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;

public class GiftScene : MonoBehaviour {

	public float idolProb;
	public float bigGoldProb;
	public float mediumGoldProb;
	public float smallGoldProb;
	public float thunderProb;
	public float dinoProb;

	
	public Vector2 rangeIdol;
	public Vector2 rangeBigGold;
	public Vector2 rangeMediumGold;
	public Vector2 rangeSmallGold;
	public Vector2 rangeThunder;
	
	public string goldText;
	public string idolText;
	public string thunderText;
	public string[] picText;
	
	public GameObject bigGold;
	public GameObject mediumGold;
	public GameObject smallGold;
	public GameObject idol;
	public GameObject thunder;
	public GameObject[] picturesBook;

	public TextMesh texto;

	private bool sorteou;
	private bool haveDino;
	public AudioSource soundFX;
	
	public GameObject touch;
	public float timeToWait;

	public TimeScaleTouch touchTimeScale;

	public int specialDinoID;
	public GameObject eggTop;
	public GameObject eggBottom;
	public Material eggNormal;
	public Material eggGold;
	public bool isAPicture;
	
	void Start () {
    	ApplicationController.instance.GiftNotCollected();
		texto.GetComponent<MeshRenderer>().enabled = false;
		touch.SetActive(false);
		sorteou = false;
		// WaitForSeconds in the two coroutines runs on scaled time, so a timeScale left at 0 or
		// 0.5 by the previous scene would stall or stretch the reveal delay.
		Time.timeScale = 1f;
		
		//OTHER EGGS
		if(ApplicationController.instance.HaveDino(specialDinoID)  && !ApplicationController.instance.SawSpecialDino()) {
			// Golden egg branch, taken only while the player owns specialDinoID and has not yet
			// seen it. ViewSpecialDino marks it seen, so later visits fall through to the random
			// roll. specialDinoID also indexes picturesBook and picText, so both arrays must cover
			// it.
			eggTop.renderer.material = eggGold;
			eggBottom.renderer.material = eggGold;
			ApplicationController.instance.ViewSpecialDino();
			picturesBook[specialDinoID].SetActive(true);
			texto.text = picText[specialDinoID];
		}
		//NORMAL EGGS
		else {
			
			Sortear();
			
		}
		
		// Both coroutines are started by name, so these method names must stay as written.
		StartCoroutine("touchWait");
		StartCoroutine("showText");
		
		//sound
		if(!ApplicationController.instance.GetAudioOn())
			soundFX.mute = true;
		else
			soundFX.mute = false;
		
	
	}
	
	void Update () {
		
	}
	
	
	IEnumerator touchWait() {
		yield return new WaitForSeconds(timeToWait);
		Time.timeScale = 1f;
		// After the delay, hides the parent of the time-scale touch control and enables the touch
		// object that lets the player move on.
		touchTimeScale.transform.parent.gameObject.SetActive(false);
		
		touch.SetActive(true);
	
	}
	
	IEnumerator showText() {
		yield return new WaitForSeconds(timeToWait);
		Time.timeScale = 1f;
		texto.GetComponent<MeshRenderer>().enabled = true;
	}
	
	/// <summary>
	/// Tries the prizes in a fixed order (picture, thunder, big, medium and small gold, idol), each
	/// with its own independent Random.value test, and takes the first that passes. If none passes,
	/// the whole chain is rolled again by recursion. Earlier prizes are tested first, so a later
	/// prize's real chance is lower than its field: with dinoProb 0.1 and thunderProb 0.2, thunder
	/// lands on about 0.9 × 0.2 = 18% of first rolls.
	/// </summary>
	void Sortear() {
		if(Sorteado(dinoProb) && !DinoFull()) {
			int i;
			
			// DinoFull returning false means at least one inactive picture index exists, so this
			// retry loop finds one. picText must share picturesBook's indexing.
			while(true){
				i = UnityEngine.Random.Range(0, picturesBook.Length);
				if(!ApplicationController.isActivePicture(i)){
					break;
				}
			}
			ApplicationController.ActivePicture(i);
			sorteou = true;
			picturesBook[i].SetActive(true);
			texto.text = picText[i];
			isAPicture = true;
			
			
			
		}
		else if(Sorteado(thunderProb) && ApplicationController.instance.GetRaioPowerUp() < 100){
			// Thunder counts only while the stored count is below 100; a player at 100 falls
			// through to the gold tests.
			thunder.SetActive(true);
			ApplicationController.instance.SetRaioPowerUp(ApplicationController.instance.GetRaioPowerUp() + 1);
			texto.text = "1 " + thunderText;
			sorteou = true;
			
		}
		else if(Sorteado(bigGoldProb)){
			bigGold.SetActive(true);
			// Random.Range with float bounds returns a float, and the cast truncates it: with
			// rangeBigGold (10, 20), a draw of 17.8 awards 17 stars. The medium, small and idol
			// ranges work the same way.
			int amount = (int)UnityEngine.Random.Range(rangeBigGold.x, rangeBigGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + amount);
			texto.text = amount.ToString() + " " + goldText;
			sorteou = true;
			
		}
		else if(Sorteado(mediumGoldProb)){
			mediumGold.SetActive(true);
			int amount = (int)UnityEngine.Random.Range(rangeMediumGold.x, rangeMediumGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + amount);
			texto.text = amount.ToString() + " " + goldText;
			sorteou = true;
			
		}
		else if(Sorteado(smallGoldProb)){
			smallGold.SetActive(true);
			int amount = (int)UnityEngine.Random.Range(rangeSmallGold.x, rangeSmallGold.y);
			ApplicationController.instance.SetTotalStars(ApplicationController.instance.GetTotalStars() + amount);
			texto.text = amount.ToString() + " " + goldText;
			sorteou = true;
			
		}
		else if(Sorteado(idolProb)){
			idol.SetActive(true);
			int amount = (int)UnityEngine.Random.Range(rangeIdol.x, rangeIdol.y);
			ApplicationController.instance.SpecialCoinCountPlus(amount);
			texto.text = amount.ToString() + " " + idolText;
			sorteou = true;
			
		}
		
		// Any branch that sets sorteou stops the reroll, and the egg-open event is logged once, by
		// the call that hit.
		if(!sorteou)
			Sortear();
		else {
			LogEvents.LogOpenedEgg();
		}	
	
	}
	
	/// <summary>
	/// True only when every picturesBook index is already active; an empty picturesBook counts as
	/// full.
	/// </summary>
	bool DinoFull() {
		for(int i = 0; i < picturesBook.Length; i++){
			if(!ApplicationController.isActivePicture(i)){
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Random.value lies in [0, 1], so a prob of 1 or above always passes, and 0.25 passes about a
	/// quarter of the time.
	/// </summary>
	bool Sorteado(float prob) {
		if(UnityEngine.Random.value <= prob)
			return true;
		else 
			return false;
	}
	
	

}
