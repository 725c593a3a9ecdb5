/*
 * Sets up the main menu. Start fills the coin and record labels, clears the character choice,
 * shows the review prompt and shifts the right HUD for wide screens. The Android alert and prompt
 * events are hooked while the object is enabled, and they decide the policy flag and web view.
 * Escape quits the application.
 */
using UnityEngine;

using com.shephertz.app42.paas.sdk.csharp;

using com.shephertz.app42.paas.sdk.csharp.social;

using com.shephertz.app42.paas.sdk.csharp.storage;

using Prime31;



public class MainMenuController : MonoBehaviour

{





	void OnEnable()

	{

		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;

		EtceteraAndroidManager.promptCancelledEvent += promptCancelledEvent;

		

	}

	

	

	/// <summary>
	/// Unsubscribing here stops the static events from calling into a disabled or destroyed menu.
	/// </summary>
	void OnDisable()

	{

		// Remove all event handlers

		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;

		EtceteraAndroidManager.promptCancelledEvent -= promptCancelledEvent;

		

	}

	



	private float worstAspect;

	private float aspect;



	public GameObject rightHud;

	float currentTimeToShowPolicy;

	

	void Start()

	{





		Time.timeScale = 1;







		

		if (coins != null) {

			coins.text = ApplicationController.instance.GetTotalStars () + "";

		

		}



		

		if (record != null) {

			record.text = ApplicationController.instance.GetRecord () + "";

		

		}





		EtceteraBindingZalvedor.hideActivityView ();

		ApplicationController.instance.SelectChar (ApplicationController.Characters.None);

		AskForReview.ShowPrompt();

		

		Time.timeScale = 1;



		

		// The HUD shifts by (aspect - 0.5625) * 6, where 0.5625 is a 9:16 ratio. A 1080x1920
		// screen gives 0, and a 3:4 screen gives (0.75 - 0.5625) * 6 = 1.125.
		if (rightHud != null) {

			worstAspect = 0.5625f;

			aspect = (float)Screen.width / (float)Screen.height;

			rightHud.transform.localPosition = new Vector3((aspect - worstAspect) * 6, 0, 0);

		}

		PlayerPrefs.SetInt ("Policy", 1);

	}



	/// <summary>
	/// One button label sets the Policy preference to 1, and the other opens the policy web view.
	/// Any other text does nothing.
	/// </summary>
	void alertButtonClickedEvent( string text )

	{

		//\u00e9 o botao da policy

		if(text == "Li e Concordo")

				PlayerPrefs.SetInt ("Policy", 1);

		else if(text == "Ler pol\u00edtica")

			EtceteraBindingZalvedor.showWebView("http://policy.example/policy_ptBR.html");

	}





	/// <summary>
	/// Cancelling the prompt opens the policy page too.
	/// </summary>
	void promptCancelledEvent()

	{

		EtceteraBindingZalvedor.showWebView("http://policy.example/policy_ptBR.html");

	}

	

	

	void Update()

	{



		// On Android, Unity reports the back button as Escape, so back exits the app from the
		// menu.
		if (Input.GetKeyDown(KeyCode.Escape))

		{

			// Exit Level

			Application.Quit();

		}



	}



	public TextMesh record;

	public TextMesh coins;



	



	public GameObject missionHud;



	public GameObject formSkate;

	



}
