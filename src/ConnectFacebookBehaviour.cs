/*
 * Drives a Facebook button. When its TouchScript tap gesture ends, ConnectFacebook picks a
 * FacebookController task by the loaded scene's name. Start registers the object as the
 * controller's connectButton and sets the first label from the scene and session state. While
 * loading is true, taps do nothing. A tap sets btnActive, and Update then keeps the pressed look
 * and loading for ttlFeedback seconds before showing nextMessage. The MSG methods only choose that
 * next label, except MSGChangeToInviteFriends, which applies its label at once.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ConnectFacebookBehaviour : MonoBehaviour {
	public GameObject endGameMessage;
	public TextMesh message;
	public TextMesh messageShadow;

	public GameObject buttonBg;
	public Texture2D buttonUp;
	public Texture2D buttonDown;



	public GameObject fbIcon;
	public GameObject messageObject;
	public GameObject loadingIcon;

	FacebookController fbController;

	bool loading;
	bool loaded;
	float ttlCounter;
	/// <summary>
	/// Seconds the pressed look lasts after a tap.
	/// </summary>
	float ttlFeedback = 2f;
	bool btnActive;
	string nextMessage = string.Empty;

	public string logoutMessage;
	public string loginMessage;
	public string errorMessage;

	void Start () {

		if(GetComponent<TapGesture>() != null)
			GetComponent<TapGesture>().StateChanged += OnStateChanged;

		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;

		// None of the setup below runs when no FacebookController exists in the scene.
		if(fbController != null)
		{
			Debug.Log("Is Session Valid: "+FacebookBindingZalvedor.isSessionValid()+"    Logged in: "+fbController.loggedIn);
			fbController.connectButton = this.gameObject;
			if (Application.loadedLevelName.Equals("Settings_Uga"))
			{

				loading = false;
				ttlCounter = 0;
				if (FacebookBindingZalvedor.isSessionValid()) {
					if (message != null)
					{
						message.text = logoutMessage;

						if(endGameMessage != null)endGameMessage.SetActive(false);

					}
				} else {
					if (message != null)
					{
						message.text = loginMessage;
					}

				}

			}
			else
			{
				if (fbController.loggedIn) {
					loading = true;
					if (loadingIcon != null)
					{
						loadingIcon.renderer.enabled = true;
					}
					if (message != null)
					{
						message.text = "Carregando...";
					}

				}
			}

			// Being offline overrides any label set above and blocks taps by leaving loading true.
			// Within this class, only MSGChangeToInviteFriends resets loading afterwards.
			if (!fbController.weHaveInternet || Application.internetReachability == NetworkReachability.NotReachable)
			{
				if (message != null)
				{
					message.text = errorMessage;
				}
				loading = true;
			}

		}

	}

	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
			case TouchScript.Gestures.Gesture.GestureState.Began:
				break;

			case TouchScript.Gestures.Gesture.GestureState.Changed:
				break;

			case TouchScript.Gestures.Gesture.GestureState.Ended:
				ConnectFacebook();
				break;

			case TouchScript.Gestures.Gesture.GestureState.Cancelled:
				break;

			case TouchScript.Gestures.Gesture.GestureState.Failed:
				break;
		}
	}


	void MSGChangeToInviteFriends()
	{
		loaded = true;
		loading = false;

		if(loadingIcon != null)
		{
			loadingIcon.renderer.enabled = false;
		}

		buttonBg.renderer.material.mainTexture = buttonUp;

		nextMessage = "Convide seus amigos";
		message.text = nextMessage;
		
	}

	void MSGFaceOut()
	{
		nextMessage = loginMessage;
	}

	void MSGFaceIn()
	{

		nextMessage = logoutMessage;

	}

	void Update(){
		if (btnActive) {
			// Counts up to ttlFeedback, 2 s or about 120 frames at 60 fps, keeping loading true so
			// repeat taps are ignored. It then restores the up texture and the label and clears
			// loading.
			if (ttlCounter < ttlFeedback) {
				loading = true;
				ttlCounter += Time.deltaTime;
			} else {
				buttonBg.renderer.material.mainTexture = buttonUp;
				message.text = nextMessage;
				btnActive = false;
				ttlCounter = 0;
				loading = false;
			}
		}
	}

	void ConnectFacebook()
	{
		// Taps are ignored during a feedback cycle, the offline state or a loading label.
		if (loading)
			return;

		btnActive = true;
		buttonBg.renderer.material.mainTexture = buttonDown;

		// The scene checks are separate ifs, but the names differ, so at most one branch runs.
		if(Application.loadedLevelName.Equals("leaderboard"))
		{
			Debug.Log ("in leaderboard");

			if(!fbController.loggedIn){
				Debug.Log ("login");
				fbController.DoTaskLeaderBoardScene();
			}
			else{
				Debug.Log ("invite");
				buttonBg.renderer.material.mainTexture = buttonUp;
				fbController.DoTaskInviteMoreFriends();
			}

		}

		if(Application.loadedLevelName.Equals("End_Game_Skate"))
		{
			if(!fbController.loggedIn){
				fbController.DoTaskPostScore();
			}

			else{
				fbController.DoTaskInviteMoreFriends();
				if(endGameMessage != null)endGameMessage.SetActive(false);
			}
		}

		if(Application.loadedLevelName.Equals("Settings_Uga"))
		{
			if(fbController.loggedIn){
				fbController.DoTaskGetOutMyFace();
			}
			else
			{
				buttonBg.renderer.material.mainTexture = buttonUp;
				fbController.DoTaskLogIn();
			}
		}

		// Only this branch looks the controller up again and checks it for null before calling it.
		if(Application.loadedLevelName.Equals("MainMenu"))
		{
			fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
			if(fbController != null)
			{
				fbController.DoTaskLogIn();
			}
		}
			
	}






}
