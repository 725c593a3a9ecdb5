/*
 * Runs the nest farm's totem purchases. Start publishes this object as instace, numbers every
 * MailBoxBehaviour found, and refreshes each one. Each OpenPopUp method shows the confirm popup
 * with its cost, sets one call flag and idNestSelected when the totems suffice, and otherwise
 * shows the buy-totems popup with a matching text. AcceptPopUp tests the flags in the order
 * unlock, open, buy, then spends the cost and acts on the selected nest. ClosePopUP hides both
 * popups and clears all flags.
 */
using UnityEngine;

public class EggsFarmController : MonoBehaviour {

	public GameObject popUpUnlockNest;
	public GameObject popUpBuyTotens;

	public int totalTotensToUnlockNest;
	public int totalTotensToOpenEgg;
	public int totalTotensToBuyEgg;

	public TextMesh totalTotens;
	public TextMesh totalTotensScene;
	public TextMesh totalTotensToUnlockText;
	public TextMesh descPopUp;
	public string textUnlockNest;
	public string textOpenEgg;
	public string textBuyEgg;

	public static EggsFarmController instace;



	private bool callOpenEgg;
	private bool callUnlockNest;
	private bool callBuyEgg;

	private int idNestSelected;
	private System.Collections.Generic.List<MailBoxBehaviour> Nests = new System.Collections.Generic.List<MailBoxBehaviour>(); 

	public GameObject textNest;
	public GameObject textEgg;
	public GameObject textOpenNow;



	// Use this for initialization
	void Start () {


		instace = this;

		// Each nest's id equals its index in Nests, which AcceptPopUp relies on for
		// Nests[idNestSelected]; the ids follow whatever order FindObjectsOfType returns.
		MailBoxBehaviour[] foundNests = FindObjectsOfType(typeof(MailBoxBehaviour)) as MailBoxBehaviour[];
		foreach (MailBoxBehaviour nest in foundNests) {
			Nests.Add(nest);
			nest.SetNestID(Nests.Count-1);
			nest.Refresh();
			
		}

		// Starts with both popups hidden and no pending action.
		ClosePopUP();

		Debug.Log( ApplicationController.CanSetNewEgg()  );


	}



	// Update is called once per frame
	void Update () {
		// Updates the scene's totem label every frame so spending shows at once.
		totalTotensScene.text = ApplicationController.instance.GetSpecialCoinCount().ToString();
	}

	public void OpenPopUpUnlockNest(int idNest){
		
		if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToUnlockNest){
			popUpUnlockNest.SetActive(true);
			totalTotens.text = ApplicationController.instance.GetSpecialCoinCount().ToString();
			totalTotensToUnlockText.text = totalTotensToUnlockNest.ToString();
			descPopUp.text = textUnlockNest;
			callUnlockNest = true;
			idNestSelected = idNest;
		} else {
			popUpBuyTotens.SetActive(true);
			textNest.SetActive(true);
			textEgg.SetActive(false);
			textOpenNow.SetActive(false);

		}

	}


	public void OpenPopUpOpenEgg(int idNest){
		
		if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToOpenEgg){
			popUpUnlockNest.SetActive(true);
			totalTotens.text = ApplicationController.instance.GetSpecialCoinCount().ToString();
			totalTotensToUnlockText.text = totalTotensToOpenEgg.ToString();
			descPopUp.text = textOpenEgg;
			callOpenEgg = true;
			idNestSelected = idNest;
		} else {
			popUpBuyTotens.SetActive(true);
			textNest.SetActive(false);
			textEgg.SetActive(false);
			textOpenNow.SetActive(true);

		}

	}


	/// <summary>
	/// Shows no popup at all unless the nest is both free and unlocked.
	/// </summary>
	public void OpenPopUpBuyEgg(int idNest){

		if(ApplicationController.IsFreeNest(idNest) && !ApplicationController.IsLockedNest(idNest)){
			if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToBuyEgg){

				popUpUnlockNest.SetActive(true);
				totalTotens.text = ApplicationController.instance.GetSpecialCoinCount().ToString();
				totalTotensToUnlockText.text = totalTotensToBuyEgg.ToString();
				descPopUp.text = textBuyEgg;
				callBuyEgg = true;
				idNestSelected = idNest;
				
			} else {
				popUpBuyTotens.SetActive(true);
				textNest.SetActive(false);
				textEgg.SetActive(true);
				textOpenNow.SetActive(false);

			}
		}

	}


	/// <summary>
	/// Rechecks the balance before spending. For example, with 10 totems, an unlock cost of 5 and
	/// callUnlockNest set, 5 are spent, the nest is unlocked and the scene reloads.
	/// </summary>
	public void AcceptPopUp(){

		if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToUnlockNest
		   && callUnlockNest){

			ApplicationController.instance.DecSpecialCoinCount(totalTotensToUnlockNest);
			ApplicationController.UnlockNest(idNestSelected);
			ClosePopUP();
			// Reloading reruns Start, so every nest rebuilds its visuals from the new state.
			Application.LoadLevel( Application.loadedLevelName );
		} else

		if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToOpenEgg
		   && callOpenEgg){
			
			ApplicationController.instance.DecSpecialCoinCount(totalTotensToOpenEgg);
			// Opening goes through the nest itself, which loads the NewEgg scene.
			Nests[idNestSelected].ForceOpenEgg();
			
			ClosePopUP();

		} else

		if(ApplicationController.instance.GetSpecialCoinCount()>=totalTotensToBuyEgg
		   && callBuyEgg){
			
			ApplicationController.instance.DecSpecialCoinCount(totalTotensToBuyEgg);
			ApplicationController.SetNewEgg(idNestSelected);
			ClosePopUP();
			Application.LoadLevel( Application.loadedLevelName );
		} 

		
	}

	public void ClosePopUP(){
		popUpUnlockNest.SetActive(false);
		callOpenEgg = false;
		callUnlockNest = false;
		callBuyEgg = false;
		popUpBuyTotens.SetActive(false);
	}
}
