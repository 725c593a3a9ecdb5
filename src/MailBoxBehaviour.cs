/*
 * Drives one nest slot. Refresh loads the slot's remaining egg time and picks which of the lock,
 * clock, open-now and buy visuals show. While the nest holds an egg, Update counts that time down
 * and shows mm:ss, or the open label at zero. SetNestID stores the id and passes it to every child
 * ButtonSendMessage, so it must run before Refresh.
 */
using UnityEngine;

public class MailBoxBehaviour : MonoBehaviour {

	private int idMailBox;

	public TextMesh timeToOpenText;
	public GameObject clock;
	public GameObject lockIcon;

	private float timeToDecrease;

	public GameObject buttonOpenNow;
	public GameObject buttonBuy;

	public bool unlockedNest;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(!ApplicationController.IsFreeNest(idMailBox)){
			if(timeToDecrease>0 ){
				timeToDecrease -= Time.deltaTime;
			} else{
				// Pins the timer to exactly 0 once the subtraction drops below zero, so the == 0
				// checks here and in OpenEgg can match.
				timeToDecrease = 0;
			}
				
			// Example: 125.7 s left gives min 2 and sec (int)5.7 = 5, shown as 02:05.
			int min = (int)(timeToDecrease/60);
			int sec = (int)(timeToDecrease-min*60);


			if(timeToDecrease == 0){
				buttonOpenNow.SetActive(false);
				timeToOpenText.text = "Abrir";
			}
			else
				timeToOpenText.text = min.ToString("D2") + ":" + sec.ToString("D2");
			
		}
	}

	/// <summary>
	/// Opens regardless of the timer, unlike OpenEgg; EggsFarmController calls it after spending
	/// totems.
	/// </summary>
	public void ForceOpenEgg(){
		ApplicationController.OpenEgg(idMailBox);
		ApplicationController.instance.ShowLoading();
		Application.LoadLevel("NewEgg");
	}

	public void OpenEgg(){
		// Opens only after Update has pinned the countdown to 0.
		if(timeToDecrease==0){
			ApplicationController.OpenEgg(idMailBox);
			ApplicationController.instance.ShowLoading();
			Application.LoadLevel("NewEgg");
		}
	}

	public void SetNestID(int id){
		idMailBox = id;
		ButtonSendMessage[] buttons = GetComponentsInChildren<ButtonSendMessage>();
		foreach(ButtonSendMessage button in buttons){
			button.parameter = id;
		}
	}

	public void Refresh(){


		timeToDecrease = ApplicationController.GetCurrentTimeEgg(idMailBox);

		// When unlockedNest is set, every Refresh unlocks this slot's id.
		if(unlockedNest){
			ApplicationController.UnlockNest(idMailBox);
		}

		if(ApplicationController.IsLockedNest(idMailBox)){
			clock.SetActive(false);
			lockIcon.SetActive(true);
			buttonBuy.SetActive(false);
			buttonOpenNow.SetActive(false);
		} else {
			lockIcon.SetActive(false);
			if(!ApplicationController.IsFreeNest(idMailBox)){
				clock.SetActive(true);
				buttonOpenNow.SetActive(true);
				buttonBuy.SetActive(false);
			
			} else {
				clock.SetActive(false);
				buttonOpenNow.SetActive(false);
				buttonBuy.SetActive(true);
			}
		}
	}

}
