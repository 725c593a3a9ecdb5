/*
 * Runs a persistent Facebook integration as a frame-by-frame state machine. Callers and SDK
 * callbacks only write newState; SwitchState applies a change once and runs that state's entry
 * action, and RunState polls the waiting states until an asynchronous flag flips. Each scene load
 * resets the machine and routes by scene name into login, score posting, the me lookup and the
 * friend score and picture fetch. That chain ends in ShowScores, which fills the leaderboard and
 * the in-game rival HUD. Best score, pending actions and the picture cache are fields shared
 * across these paths, and a form stored in PlayerPrefs is retried from the main menu until the
 * server accepts it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// Awake keeps this object alive across scenes, so every field below outlives a scene load except
/// those OnLevelWasLoaded resets: the logs, numberFriends and the state pair.
/// </summary>
public class FacebookController : MonoBehaviour {

	// ####### FB_DEV ############
	// Developper manipulate this settings
	// to put your FACEBOOK AppId & PageID
	// more details: http://developers.facebook.com/
	
	// FB APP_ID for skatemaster
	private static string APP_ID = "YOUR_FACEBOOK_APP_ID";
	
	// FB PAGE_ID for skatemaster
	private static string PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";
	
	// ####### FB_DEV ############
	
	private const string NEXT_ACTION_NONE = "NextActionNone";
	private const string NEXT_ACTION_POST_SCORE = "NextActionPostScore";
	private const string NEXT_ACTION_POST_TO_WALL = "NextActionPostToWall";
	private const string NEXT_ACTION_POST_REQUEST_PERMISSION = "NextActionRequestPermission";
	
	private GameObject _connectButton;
	public Texture2D faceNotFound;

	/// <summary>
	/// Endpoint for the stored form; CoroutinePostForm appends a random query value to it.
	/// </summary>
	private string fullURL = "http://studio.example/post/index.php";
	private string me_id = String.Empty;
	private string me_name = String.Empty;
	private string me_firstName = String.Empty;
	private string me_lastName = String.Empty;
	/// <summary>
	/// The player's score as last listed by ShowScores; ST_02_INIT_ENDGAME posts only when the
	/// match beats it, so it stays 0 until scores have been shown once.
	/// </summary>
	private int me_lastFBscore = 0;
	private List<object> friends;
	private Dictionary<string, string> profile;
	/// <summary>
	/// Picture cache keyed by user id; it is never cleared, so entries fetched in earlier scenes
	/// still count toward the friend-scores wait.
	/// </summary>
	private Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();
	private Dictionary<string, FacebookPlayer> tempRanking = new Dictionary<string, FacebookPlayer>();
	private Dictionary<string, object> scores;
	
	private bool loginOK;
	/// <summary>
	/// Set by MeCallback and polled in ST_09_GETTING_ME; nothing in this class clears it again.
	/// </summary>
	private bool meOK;
	/// <summary>
	/// -1 means no scores have arrived yet; ScoresCallback stores the real count, and
	/// ST_10_1_GETTING_SCORES waits for friendImages.Count to equal it.
	/// </summary>
	private int numberFriends = -1;

	private bool initCalled;
	
	private LearderBoardBehaviour leaderBoard;
	private FacebookGameplayBehavior fbGameplayBehaviour;
	private FacebookRanking fbRanking;
	private int matchpoints = 0;
	
	/// <summary>
	/// Reset on entering ST_04_DO_TASK_POST_SCORE and set by PostScoreResponse; scoreReturned alone
	/// ends the posting wait, whether the post succeeded or not.
	/// </summary>
	private bool scorePosted = false;
	private bool scoreReturned = false;
	/// <summary>
	/// -1 means unknown; Login resets it to this value, and GetMyScore and SaveScore only ever
	/// raise it.
	/// </summary>
	private int _bestScore = -1;
	/// <summary>
	/// Score held while a login or permission request is outstanding; OnNextAction replays it
	/// through SaveScore.
	/// </summary>
	private int tempScore = 0;
	private int leaderboardTotal;
	private int leaderboardCount;
	
	//UI
	public GameObject connectButton { set { _connectButton = value; } }
	
	public bool weHaveInternet { get { return internetConnection; } }
	private bool firstTimeLogin = false;
	
	/// <summary>
	/// Lets the first ST_00_LEVEL_LOADED after Start park the machine in idle instead of starting
	/// the scene routing.
	/// </summary>
	private bool firstStart = true;
	private string res = String.Empty;
	private string msg = String.Empty;
	
	/// <summary>
	/// While true, SwitchState applies no transitions, so the scene routing waits for the
	/// connectivity probe to finish.
	/// </summary>
	private bool isCheckingInternet = false;
	private bool internetConnection = true;
	
	//TEST
	public int tempPoints = 0;

	private string nextAction = NEXT_ACTION_NONE;
	private string FormData = String.Empty;

	//Form
	private Prime31.FacebookMeResult facebookMeResult;
	private SkateFormData skateFaceData;
	
	DeathHudBehaviour deathHudBehaviour;
	public Prime31.FacebookMeResult fbMeResult
	{
		get { return facebookMeResult; }
	}


	/// <summary>
	/// Set from a PlayerPrefs flag in Start or by EnableAssyncSendForm; only a successful
	/// CoroutinePostForm clears it.
	/// </summary>
	bool trySendFormWhenPossible = false;
	bool postOk = false;

	
	/// <summary>
	/// newState is the requested state and currState the applied one. Code outside SwitchState
	/// writes only newState, so a request takes effect on the next Update.
	/// </summary>
	private FaceBookStates newState;
	private FaceBookStates currState;
	private string _currentId;
	public FaceBookStates state { get { return currState; } }
	public int bestScore { get { return _bestScore; } }
	public string currentId { get { return _currentId; } }
	
	private bool _hasPublishActions = false;
	
	void Awake() {
		// Keeps the controller across scene loads and seeds the connectivity flag before the first
		// Update runs.
		DontDestroyOnLoad(gameObject);
		internetConnection = Application.internetReachability != NetworkReachability.NotReachable;
		Debug.Log(string.Empty);
	}
	
	void Start ()
	{
		currState = FaceBookStates.ST_00_IDDLE;
		newState = FaceBookStates.ST_00_LEVEL_LOADED;
		
		leaderBoard = FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
		
		// A flag left in PlayerPrefs by an earlier run means a form still waits to be delivered.
		if (PlayerPrefs.HasKey("form_begin_assync_send"))
		{
			trySendFormWhenPossible = true;
		}
	}
	
	// -------------------------------------
	//UPDATE
	// -------------------------------------
	void Update () {
		internetConnection = Application.internetReachability != NetworkReachability.NotReachable;
		// Transitions are applied before polling, so a state entered this frame is also polled by
		// RunState in the same frame.
		SwitchState();
		RunState();
	}
	
	// -------------------------------------
	//OnDisable
	// -------------------------------------
	void OnDisable() {
		res += "OnDisable\n";
		FacebookManager.sessionOpenedEvent -= EventLoginOk;
		FacebookManager.loginFailedEvent -= EventLoginFail;
	}
	
	// -------------------------------------
	//OnEnable
	// -------------------------------------
	void OnEnable() {
		res += "OnEnable\n";
		// OnLevelWasLoaded calls OnDisable and then OnEnable; because the handlers are removed
		// before being added, each event keeps exactly one subscription.
		FacebookManager.sessionOpenedEvent += EventLoginOk;
		FacebookManager.loginFailedEvent += EventLoginFail;
	}
	
	// -------------------------------------
	//OnNextAction
	// -------------------------------------
	private void OnNextAction()
	{
		// Both posting actions replay SaveScore with the held score; the permission action does
		// nothing, but it is still cleared below.
		if (this.nextAction == NEXT_ACTION_POST_SCORE) {
			this.SaveScore(this.tempScore);
		}else if (this.nextAction == NEXT_ACTION_POST_TO_WALL) {
			this.SaveScore(this.tempScore);
		}else if (this.nextAction == NEXT_ACTION_POST_REQUEST_PERMISSION) {			
		}
		
		this.nextAction = NEXT_ACTION_NONE;
	}
	
	// -------------------------------------
	//LOGGED IN
	// -------------------------------------
	public bool loggedIn
	{
		get {
			return FacebookBindingZalvedor.isSessionValid();
		}
	}
	
	// -------------------------------------
	//LoginSuccess
	// -------------------------------------
	private void LoginSuccess() {
		Debug.Log(" *** GameFacebook >> LoginSuccess *** ");
		res += "LoginSuccess\n";
		
		EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Conectado", "Facebook conectado com sucesso!.", "Ok", string.Empty);
		
		// The best score is refreshed and a pending action run only when publish permission is
		// present. A pending wall post is left in nextAction here.
		var publishResult = this.CheckPermissions();
		if (publishResult) {
			this.GetMyScore();
			if (this.nextAction != NEXT_ACTION_NONE && this.nextAction != NEXT_ACTION_POST_TO_WALL) {
				this.OnNextAction();
			}
		}
	}
	
	// -------------------------------------
	//ReauthSuccess
	// -------------------------------------
	private void ReauthSuccess() {
		Debug.Log("Reauth");
		Debug.Log(" *** Facebook >> ReauthSuccess ***  permissionIsValid: "+ permissionIsValid );
		res += "ReauthSuccess\n";
		
		// Unlike LoginSuccess, this replays any pending action, including a wall post, which
		// OnNextAction turns into SaveScore.
		permissionIsValid = this.CheckPermissions();
		if (permissionIsValid) {
			this.GetMyScore();
			this.OnNextAction();
		}
	}
	
	bool permissionIsValid = false;
	/// <summary>
	/// Returns true only for a valid session whose permission list contains publish_actions; a null
	/// or empty list gives false. As a side effect it snapshots the list into currentPermissions
	/// and appends each name to res.
	/// </summary>
	public bool CheckPermissions() {
		if (!loggedIn)
			return false;
		
		int count = 0;
		
		var permissions = FacebookAndroid.getSessionPermissions();
		if (permissions != null && permissions.Count > 0) {
			this.currentPermissions = new List<object>(permissions);
			
			foreach (string p in permissions) {
				res += p + "\n";
				if( p.Equals("publish_actions") ){
					count++;
				}
			}
		}
		return count >= 1;
	}
	
	
	List<object> currentPermissions;
	
	public void RequestPermissions() {
		// The cached list stays null until CheckPermissions runs again after this request.
		this.currentPermissions = null;
		FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
	}
	
	System.Diagnostics.Stopwatch watch;
#region SaveScore
	public void SaveScore(int score) {
		Debug.Log("Facebook >> SaveScore >>> score: " + score + " , _bestScore: "+_bestScore);

		// The score is posted only after three gates: without a session it is held and a login
		// started, without publish_actions it is held for a later replay, and it must beat
		// _bestScore.
		bool sessionOk = FacebookBindingZalvedor.isSessionValid();
		if (!sessionOk) {
			this.tempScore = score;
			this.nextAction = NEXT_ACTION_POST_SCORE;
			if (!loggedIn)
				Login();
			return;
		}
		
		bool previousPermission = CheckPermissions();
		if (!previousPermission) {
			this.tempScore = score;
			nextAction = NEXT_ACTION_POST_SCORE;
			return;
		}
		
		// Example: with _bestScore 120, a score of 100 returns silently, while 150 sets _bestScore
		// to 150 and is POSTed to me/scores.
		if (score > bestScore){
			_bestScore = score;
		}else{
			return;
		}
		
		
		var endpoint = "me/scores";
		// create the POST params Dictionary with the score
		var postParams = new Dictionary<string, object>();
		postParams.Add("score", score.ToString());
		
		// do the POST request and show the entire response when its completed
		Facebook.instance.graphRequest(endpoint, HTTPVerb.POST, postParams, OnPostGraphComplete);
	}
	
	private void OnPostGraphComplete(string error, object result) {
		// The response is not inspected; only a log line is added.
		res += "OnPostGraphComplete\n";
	}

#endregion
	
	public void GetMyScore() {
		Debug.Log("Facebook >> GetMyScore");
		
		var endpoint = "me/scores";
		Facebook.instance.graphRequest(endpoint, HTTPVerb.GET, OnGetScoreComplete);
	}
	
	private void OnGetScoreComplete(string error, object result) {
		
		// Reads only the first entry of data. An error, a result that is not a Hashtable or empty
		// data leaves all state untouched.
		var dict = result as Hashtable;
		if (!String.IsNullOrEmpty(error) || dict == null)
			return;
		var data = dict["data"] as ArrayList;
		if (data == null || data.Count == 0)
			return;
		var hashResult = data[0] as Hashtable;
		var userHash = hashResult["user"] as Hashtable;
		
		double myScore = Convert.ToDouble(hashResult["score"]);
		string id = userHash["id"] as string;
		string name = userHash["name"] as string;
		name = name.Split(' ')[0];
		
		// The stored best only rises: a returned 250 with _bestScore 200 becomes 250, while 150
		// leaves it at 200.
		if (myScore > bestScore){
			_bestScore = (int) myScore;
		}
		
		_currentId = id;

		res += "OnGetScoreComplete\n";
	}

	
	// -------------------------------------
	//SwitchState
	// -------------------------------------
	void SwitchState() {
		// Applies a pending transition once and runs the entry action of the new state, usually
		// choosing the follow-up state for the next frame. States with empty cases are waits that
		// RunState or a callback ends.
		if (isCheckingInternet)
			return;
		
		if (newState == currState)
			return;
		
		currState = newState;
		msg += currState.ToString() + "\n";
		
		switch (currState){
			
		case FaceBookStates.ST_01_NOT_MOBILE: {
			// Off mobile, the leaderboard scenes get placeholder rows, and the death HUD is
			// released, so those screens finish without the SDK.
			if (Application.loadedLevelName.Equals("leaderboard") || Application.loadedLevelName.Equals("End_Game_Skate")) {
				leaderBoard = FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
				PutFakeScores();
			}			
			
			deathHudBehaviour = FindObjectOfType(typeof(DeathHudBehaviour)) as DeathHudBehaviour;
			if (deathHudBehaviour != null) {
				Debug.Log("FB READY");
				deathHudBehaviour.SendMessage("MsgFacebookDone", SendMessageOptions.DontRequireReceiver);
			}	

			newState = FaceBookStates.ST_99_TASK_DONE;
			break;
		}
		
		case FaceBookStates.ST_00_LEVEL_LOADED: {
			// Trace: Start sets currState to idle and newState to LEVEL_LOADED. The first pass
			// clears firstStart and goes back to idle, which has no case, so nothing more happens
			// until OnLevelWasLoaded sets LEVEL_LOADED again and this branch moves to
			// ST_02_INIT_FALSE.
			if (firstStart) {
				firstStart = false;
				newState = FaceBookStates.ST_00_IDDLE;
				return;
			}else{
				newState = FaceBookStates.ST_02_INIT_FALSE;
			}
			break; 
		}
			
		case FaceBookStates.ST_02_INIT_FALSE: {
			
			// Desktop and editor runs never touch the SDK. On mobile the scene name picks the init
			// state, and each scene that needs the network drops to ERR_01_NO_INTERNET_CONNECTION
			// when offline.
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				newState = FaceBookStates.ST_01_NOT_MOBILE;
			}else if (Application.loadedLevelName.Equals("Loader")) {
				newState = FaceBookStates.ST_02_INIT_LOADER;
			} else if (Application.loadedLevelName.Equals("MainMenu")) {
				if (internetConnection){
					newState = FaceBookStates.ST_03_READ_FOR_TASK;
				} else {
					newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
				}
				
				
			} else {
				if (Application.loadedLevelName.Equals("Store")) {
					newState = FaceBookStates.ST_02_INIT_STORE;
				}
				if (Application.loadedLevelName.Equals("End_Game_Skate")) {
					leaderBoard = FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
					
					deathHudBehaviour = FindObjectOfType(typeof(DeathHudBehaviour)) as DeathHudBehaviour;
					
					if (internetConnection){
						newState = FaceBookStates.ST_02_INIT_ENDGAME;
					} else {
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}		
				} 
				else if (Application.loadedLevelName.Equals("GameScene")) {
					if (internetConnection){
						newState = FaceBookStates.ST_02_INIT_GAMEPLAY;
					} else {
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				} else if (Application.loadedLevelName.Equals("leaderboard")) {
					leaderBoard = FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
					if (internetConnection){
						newState = FaceBookStates.ST_02_INIT_LEADERBOARD;
					} else {
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				}else if (Application.loadedLevelName.Equals("Settings_Uga")) {
					if (internetConnection){
						newState = FaceBookStates.ST_02_INIT_SETTINGS;
					} else {
						newState = FaceBookStates.ERR_01_NO_INTERNET_CONNECTION;
					}
				}
				else {
					newState = FaceBookStates.ST_03_READ_FOR_TASK; 
				}
			}
			
			break; }
			
		case FaceBookStates.ST_02_INIT_LOADER: {
			break; }
			
		case FaceBookStates.ST_02_INIT_GAMEPLAY: {
			// Needs SetGameplayBehaviour to have been called first; without it, or without a
			// session, the machine stays in this state.
			tempPoints = 0;
			
			if (fbGameplayBehaviour == null) {
				res += "Behaviour not found \n";
			} else if (!FacebookBindingZalvedor.isSessionValid()) {
				res += "Session not valid \n";
				fbGameplayBehaviour.SetVisible(false);
			} else {
				newState = FaceBookStates.ST_07_CONNECTED;
			}
			
			break; }
			
			
			
		case FaceBookStates.ST_02_INIT_ENDGAME: {
			Debug.Log("ST_02_INIT_ENDGAME---------------------------------------------------------------------------------------------------------------------------------------------");
			// Example: matchPoints 900 against me_lastFBscore 700 goes on to posting, while 700 or
			// less goes straight to CONNECTED to refresh scores. Without a session the death HUD
			// is released at once.
			matchpoints = PlayerPrefs.GetInt("matchPoints");
			Debug.Log("isSessionValid  "+FacebookBindingZalvedor.isSessionValid());
			if (FacebookBindingZalvedor.isSessionValid())
			{
				if( matchpoints > me_lastFBscore )
				{
					newState = FaceBookStates.ST_04_DO_TASK_POST_SCORE;
					res += "NEW RECORD lets save\n";
					Debug.Log("Saving Record");
				}
				else
				{
					newState = FaceBookStates.ST_07_CONNECTED;
					res += "NOT RECORD dont save\n";
				}
				
				res += "read match="+matchpoints+" me_fb="+me_lastFBscore+"\n";
				
			}
			else {
				if (deathHudBehaviour != null) {
					deathHudBehaviour.SendMessage("MsgFacebookDone", SendMessageOptions.DontRequireReceiver);
				}
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}
			
			break; }
			
			
		case FaceBookStates.ST_02_INIT_LEADERBOARD: {
			if ( !FacebookBindingZalvedor.isSessionValid() ) {
				// Requires connectButton to be assigned for the leaderboard scene; a null button
				// throws here.
				_connectButton.SetActive(true);
				res += "Session NOT valid\n";
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}else{
				res += "Session Valid\n";
				newState = FaceBookStates.ST_07_CONNECTED;
			}
			break; }
			
		case FaceBookStates.ST_02_INIT_STORE: {
			break; }
			
			
		case FaceBookStates.ST_02_INIT_SETTINGS: {
			if ( FacebookBindingZalvedor.isSessionValid() ){
				res += "Session valid\n";
			}
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
			break; }
			
		case FaceBookStates.ST_02_INITIALIZED: {
			break; }
			
		case FaceBookStates.ST_04_DO_TASK_GET_SCORES: {
			Debug.Log("ST_04_DO_TASK_GET_SCORES");
			// Leads to a login with read and publish permissions by way of
			// ST_05_SETTING_BEHAVIOR_READ; the scores are fetched only after EventLoginOk moves
			// the machine to CONNECTED.
			FacebookBindingZalvedor.setSessionLoginBehavior();
			
			newState = FaceBookStates.ST_05_SETTING_BEHAVIOR_READ;
			
			break; }
			
		case FaceBookStates.ST_04_DO_TASK_POST_SCORE: {
			scorePosted = false;
			scoreReturned = false;
			newState = FaceBookStates.ST_05_SETTING_BEHAVIOR_POST;
			break; }
		case FaceBookStates.ST_04_DO_TASK_POST_WALL: {
			
			break; }
		case FaceBookStates.ST_04_DO_TASK_CHECK_LIKE: {
			break; }
			
		case FaceBookStates.ST_04_DO_TASK_INVITE_FRIENDS: {
			InvitePlayer();
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
			break; }
			
		case FaceBookStates.ST_04_DO_TASK_LOGIN: {
			Debug.Log("ST_04_DO_TASK_LOGIN");
			FacebookBindingZalvedor.setSessionLoginBehavior();
			res += "SSO_ONLY\n";
			// Requests read permissions and then publish_actions, then waits in ST_07_WAIT_CONNECT
			// for EventLoginOk or EventLoginFail.
			FacebookAndroid.loginWithReadPermissions(new string[] { "email", "user_birthday", "user_hometown", "user_likes", "user_games_activity", "user_friends", "user_games_activity" });
			FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });

			newState = FaceBookStates.ST_07_WAIT_CONNECT;
			break; }
			
			
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_POST: {
			
			// Without publish_actions this requests the permission and returns to
			// ST_02_INIT_ENDGAME. That state re-reads matchPoints and routes back here while the
			// score is still a record, so the request repeats until the permission is present.
			if(!CheckPermissions()){
				FacebookBindingZalvedor.setSessionLoginBehavior();
				FacebookAndroid.loginWithPublishPermissions(new string[]{"publish_actions"});
				newState = FaceBookStates.ST_02_INIT_ENDGAME;
				break;
			}

			Debug.Log("Post Score");
			// PostScoreResponse sets the flags that ST_10_1_POSTING_SCORE polls.
			Facebook.instance.postScore(matchpoints, PostScoreResponse);
			
			newState = FaceBookStates.ST_10_1_POSTING_SCORE;
			break; }
			
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_READ: {
			
			Debug.Log("ST_05_SETTING_BEHAVIOR_READ");
			FacebookBindingZalvedor.setSessionLoginBehavior();
			FacebookAndroid.loginWithReadPermissions(new string[] { "email", "user_birthday", "user_hometown", "user_likes", "user_games_activity", "user_friends", "user_games_activity" });
			
			FacebookBindingZalvedor.setSessionLoginBehavior();
			FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
			newState = FaceBookStates.ST_07_WAIT_CONNECT;

			break; }
			
		case FaceBookStates.ST_06_BEHAVIOR_OK: {
			break; }
			
			
		case FaceBookStates.ST_07_NOT_CONNECTED: {
			
			break; }
			
		case FaceBookStates.ST_07_WAIT_CONNECT: {
			Debug.Log("ST_07_WAIT_CONNECT");
			
			break; }
			
			
		case FaceBookStates.ST_07_CONNECTED: {
			
			// After a login started by DoTaskPostScore, the first connection is diverted once into
			// the end-game posting check.
			if (firstTimeLogin) {
				Debug.Log("ST_07_CONNECTED");
				res += "firsttimelogin\n";
				firstTimeLogin = false;
				newState = FaceBookStates.ST_02_INIT_ENDGAME;
			} else {
			
				// Rebuilt on every connection; PostForm later reads its data.
				skateFaceData = new SkateFormData();
				skateFaceData.SetFacebookMeResult();
				
				if (Application.loadedLevelName.Equals("Settings_Uga")) {
					res += "Connected on settings\n";
					_connectButton.SendMessage("MSGFaceIn", SendMessageOptions.DontRequireReceiver);
					newState = FaceBookStates.ST_03_READ_FOR_TASK;
				} else if (Application.loadedLevelName.Equals("MainMenu")) {
					newState = FaceBookStates.ST_03_READ_FOR_TASK;
				} else {
					GetMe();
					newState = FaceBookStates.ST_09_GETTING_ME;
				}
			
			}
			
			break; }
			
		case FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER: {
			
			
			break; }
			
		case FaceBookStates.ST_09_GETTING_ME: {
			break; }
			
		case FaceBookStates.ST_09_GET_ME_OK: {
			// Reached only after MeCallback succeeds, so me_id is known before ShowScores compares
			// ids against it.
			GetScores();
			newState = FaceBookStates.ST_10_1_GETTING_SCORES;
			break; }
			
			
		case FaceBookStates.ST_10_1_GETTING_SCORES: {
			
			
			break; }
			
		case FaceBookStates.ST_10_2_GET_SCORES_OK: {
			
			// ShowScores fills the leaderboard and rival HUD. The gameplay scene then moves to
			// per-frame rival checks, and other scenes except settings switch the connect button
			// to invite mode.
			ShowScores();
			
			
			if (Application.loadedLevelName.Equals("GameScene")) {
				res += "Level GameScene\n";
				newState = FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER;
			} else if (Application.loadedLevelName.Equals("Settings_Uga") || Application.loadedLevelName.Equals("GameScene") ) {
				res += "Not changing to invite\n";
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			} else{
				if (_connectButton != null) {
					_connectButton.SendMessage("MSGChangeToInviteFriends", SendMessageOptions.DontRequireReceiver);
				}
				
				newState = FaceBookStates.ST_03_READ_FOR_TASK;
			}
			
			break; }
			
		case FaceBookStates.ST_10_1_POSTING_SCORE: {
			
			break; }
			
		case FaceBookStates.ST_10_2_POST_SCORE_OK: {
			newState = FaceBookStates.ST_07_CONNECTED;
			break; }
			
		case FaceBookStates.ST_10_1_CHECKING_LIKE: {
			
			break; }
			
		case FaceBookStates.ST_10_2_CHECK_LIKE_OK: {
			break; }
			
			
		case FaceBookStates.ST_10_1_POSTING_WALL: {
			
			
			break; }
			
		case FaceBookStates.ST_10_2_POST_WALL_OK: {
			break; }
			
		case FaceBookStates.ST_11_DISCONNECT_FB: {
			// The button is told to show logged-out state after the logout call is made, without
			// waiting for any result.
			DisconnectFB();
			
			if (_connectButton != null) {
				_connectButton.SendMessage("MSGFaceOut", SendMessageOptions.DontRequireReceiver);
			}
			newState = FaceBookStates.ST_99_TASK_DONE;
			
			break; }
			
		case FaceBookStates.ST_99_TASK_DONE: {
			break; }
			
		case FaceBookStates.ERR_01_NO_INTERNET_CONNECTION: {
			
			
			break;}
			
		case FaceBookStates.ERR_02_ERROR_LOGIN: {
			break;}
			
		case FaceBookStates.ERR_03_GENERAL_ERROR: {
			break;}
			
		default: {
			break; }
		}
	}
	
	
	
	
	
	// -------------------------------------
	//RunState
	// -------------------------------------
	void RunState() {
		
		// Polls the waiting states each frame; only here do asynchronous flags move the machine
		// forward.
		switch (currState){
			
		case FaceBookStates.ST_02_INIT_FALSE: {
						break; }
			
		case FaceBookStates.ST_02_INITIALIZED: {
			break; }
			
			
			
			
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_POST: {
			
			break; }
			
		case FaceBookStates.ST_05_SETTING_BEHAVIOR_READ: {
						break; }
			
		case FaceBookStates.ST_06_BEHAVIOR_OK: {
			break; }
			
		case FaceBookStates.ST_07_NOT_CONNECTED: {
			break; }
			
		case FaceBookStates.ST_07_WAIT_CONNECT: {
			break; }
			
		case FaceBookStates.ST_07_CONNECTED: {
			break; }
			
		case FaceBookStates.ST_08_INGAME_CHECK_BEAT_PLAYER: {
			
			if (fbRanking == null) {
				break;
			}
			
			if (fbGameplayBehaviour == null) {
				break;
			}
			
			// Each frame feeds tempPoints to the ranking; when UpdateMyScore reports true, the HUD
			// switches to the ranking's scoreToBeat and faceToBeat.
			if (fbRanking.UpdateMyScore(tempPoints)) {
				fbGameplayBehaviour.SetPoints(fbRanking.scoreToBeat);
				fbGameplayBehaviour.SetFace(fbRanking.faceToBeat);
				res += "WE BEAT A NOOB FRIEND...\n";
			}
			break; }
			
		case FaceBookStates.ST_09_GETTING_ME: {
						if (meOK) {
				newState = FaceBookStates.ST_09_GET_ME_OK;
			}
			
			
			break; }
			
		case FaceBookStates.ST_09_GET_ME_OK: {
			break; }
			
			
		case FaceBookStates.ST_10_1_GETTING_SCORES: {
						// Example: three scores with two pictures already cached start one
						// download; once it stores its entry the count reaches 3 and the wait
						// ends. Until ScoresCallback runs, numberFriends is -1 and never matches.
						if (numberFriends == friendImages.Count) {
				newState = FaceBookStates.ST_10_2_GET_SCORES_OK;				
			}			
			break; }
			
		case FaceBookStates.ST_10_1_POSTING_SCORE: {
						// Waits only for a reply, not for success, so a failed post also moves on
						// to ST_10_2_POST_SCORE_OK.
						if (scoreReturned) {
				res += "score post="+scorePosted+"\n";
				newState = FaceBookStates.ST_10_2_POST_SCORE_OK;
			}
			break; }
			
		case FaceBookStates.ST_10_2_POST_SCORE_OK: {
			break; }
			
		case FaceBookStates.ST_10_1_CHECKING_LIKE: {
			break; }
			
		case FaceBookStates.ST_10_2_CHECK_LIKE_OK: {
			break; }
			
			
		case FaceBookStates.ST_10_1_POSTING_WALL: {
						break; }
			
		case FaceBookStates.ST_10_2_POST_WALL_OK: {
			break; }
			
		case FaceBookStates.ST_11_DISCONNECT_FB: {
			break; }
			
		case FaceBookStates.ST_99_TASK_DONE: {
						break; }
			
		case FaceBookStates.ERR_01_NO_INTERNET_CONNECTION: {
			break;}
			
		case FaceBookStates.ERR_02_ERROR_LOGIN: {
			break;}
			
		case FaceBookStates.ERR_03_GENERAL_ERROR: {
			break;}
			
		default: {
			break; }
		}
	}
	
	
	void OnMeCompleteForce(string str, object obj) {
	}
	
	
	
	// -------------------------------------
	//GET ME
	// -------------------------------------
	void GetMe() {
		// Once meOK is set, no new request is made and ST_09_GETTING_ME advances on its next poll.
		if (meOK)
			return;
		Facebook.instance.getMe(MeCallback);
		
	}
	
	void MeCallback(string error, FacebookMeResult response) {
		// Any error or a failure while reading the result sends the machine to
		// ERR_03_GENERAL_ERROR and leaves meOK false.
		if (!String.IsNullOrEmpty(error)) {
			Debug.LogError("Error ME: " + error);
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}
		
		facebookMeResult = response;
		
		try {
			this.me_id = response.id;
			this.me_firstName = response.first_name;
			this.me_lastName = response.last_name;
			this.me_name = response.name;
		}catch(Exception e) {
			Debug.LogError(e.Message);   
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}
		
		meOK = true;
		res += " me= "+me_id+"\n";
	}
	
	
	void DisconnectFB() {
		FacebookAndroid.logout();
	}
	
	
	// -------------------------------------
	//GET Me FRIENDS
	// -------------------------------------
	public void GetScores() {
		Facebook.instance.getScores(APP_ID, ScoresCallback);
	}
	
	/// <summary>
	/// Expects a dictionary whose data list holds score objects, each with a nested user; any other
	/// shape throws on the casts, and a user id that appears twice throws in Add. Only ids not
	/// already cached start a picture download.
	/// </summary>
	void ScoresCallback(string error, object response) {
		if (!String.IsNullOrEmpty(error)) {
			newState = FaceBookStates.ERR_03_GENERAL_ERROR;
			return;
		}

		scores = new Dictionary<string, object>();
		
		
		//data
		var dict = (Dictionary<string, object>)response;
		var data = (List<object>)dict["data"];
		
		foreach (var userScore in data) {
			var score = (Dictionary<string, object>)userScore;
			var user = (Dictionary<string, object>)score["user"];
			
			string userId = (string)user["id"];
			scores.Add(userId, score);
			Debug.Log("Scores: " + user["id"] + " " + score["score"]);
			if(!friendImages.ContainsKey(userId)){
				res += "getimage "+userId+"\n";
				StartCoroutine(GetFriendTexture(userId));
			}
			
		}
		
		res += "scores size = "+scores.Count+"\n";
		
		// Set after every download has been started, so the GETTING_SCORES wait can end only once
		// this count is known.
		numberFriends = scores.Count;
	}
	
	/// <summary>
	/// Always stores an entry for uid, using faceNotFound on a request error or a texture 8 pixels
	/// high, so every started download counts toward the wait.
	/// </summary>
	IEnumerator GetFriendTexture(string uid) {
		
		string url = FBUtil.GetPictureURL(uid, 64, 64);
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if (string.IsNullOrEmpty(www.error)) {
			Texture2D texture = www.texture;
			if (texture.height != 8) {
				friendImages[uid] = texture;
			} else {
				friendImages[uid] = faceNotFound;
			}
		} else {
			friendImages[uid] = faceNotFound;
		}
		www.Dispose();
		www = null;
	}
	
	
	
	void ShowScores() {
		
		
		res += "Show Scores\n";
		if (scores != null) {
			tempRanking = new Dictionary<string, FacebookPlayer>();
			
			// Rank labels use the position in scores' enumeration and count entries without a
			// picture too, so entries with, without and with a picture are labelled 1 and 3. Names
			// are cut at the first space, so "First Last" shows as "First".
			int i = 0;
			foreach (var s in scores.Values) {
				var score = (Dictionary<string, object>)s;
				var user = (Dictionary<string, object>)score["user"];
				string userName = (string)user["name"];
				userName = userName.Split(' ')[0];
				string scorestr = score["score"].ToString();
				int scoreint = int.Parse(scorestr);
				string userId = (string)user["id"];
				
				Texture image = null;
				if (friendImages.TryGetValue(userId, out image)) {
					// Finding the player's own entry updates the score that the end-game posting
					// check compares against.
					bool isMe = userId.Equals(me_id);
					if (isMe) {
						me_lastFBscore = scoreint;
					}
					
					leaderBoard = FindObjectOfType(typeof(LearderBoardBehaviour)) as LearderBoardBehaviour;
					if (leaderBoard != null) {
						leaderBoard.PutFriend("" + (i + 1) + " - " + userName, image, int.Parse(scorestr), isMe);
					}
					
					FacebookPlayer tempNoob = new FacebookPlayer(userId, userName, scoreint, (Texture2D)image);
					tempRanking.Add(tempNoob.id, tempNoob);
					
				} else {
					res += "error getvalue \n";	
				}
				
				i++;
			}
			
			if (fbGameplayBehaviour != null) {
				fbGameplayBehaviour.SetVisible(true);
				// The ranking holds only players with a picture. When it returns no next player,
				// the HUD shows the player's own score and picture, or the default face.
				fbRanking = new FacebookRanking(me_id, tempRanking);
				FacebookPlayer beatPlayer = fbRanking.GetNextPlayerByScore();
				if (beatPlayer != null) {
					res += "beat: "+beatPlayer.name+" "+beatPlayer.score+"\n";
					fbGameplayBehaviour.SetPoints(beatPlayer.score);
					fbGameplayBehaviour.SetFace(beatPlayer.photo);
				}else {
					res += "NULL BEAT PLAYER\n";
					fbGameplayBehaviour.SetPoints(me_lastFBscore);
					
					Texture me = null;
					if (friendImages.TryGetValue(me_id, out me)) {
						fbGameplayBehaviour.SetFace((Texture2D)me);
					} else {
						fbGameplayBehaviour.SetDefaultFace();
					}
				}
				
			} else {
				res += "NULL GameplayBehaviour\n";
			}			
		} else {
			res += "NULL SCORES \n";
		}
		
		if (fbRanking!=null){
			msg += "rank total: "+fbRanking.ranking.Count + " elements\n";
		}
		// Releases the death HUD whether or not any scores were present.
		if (deathHudBehaviour != null) {
			deathHudBehaviour.SendMessage("MsgFacebookDone", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void PutFakeScores() {
		// Nine placeholder rows scored 10000 minus 33 per row (10000, 9967, down to 9736), with
		// the first row flagged as the player; nothing is added when no leaderboard was found.
		for(int x=0;x<9;x++){
			if (leaderBoard != null) {
				leaderBoard.PutFriend("" + (x + 1) + " - Jogador Fake "+x, null, 10000-x*33, (x==0) );
			}
		}
	}
	
	private void PostScoreResponse(bool response) {
		// Any reply ends the posting wait; response only records whether the post succeeded.
		res += "Post.ResponseEvt="+response+"\n";
		scoreReturned = true;
		scorePosted = response;
	}
	
	public void PostForm() {
		Debug.Log("KEY fb_form_sended NOT found!");
		
		Debug.Log("Sending Form");
		
		// Requires skateFaceData, built on connection or by GetFacebookDataToForm, and a
		// FormController in the scene; if either is missing, this throws.
		FormData = skateFaceData.GetSQLData();
		Debug.Log("FACEDATA " + FormData);
		FormController formController = (FormController)FindObjectOfType(typeof(FormController));
		formController.PostSql(FormData);
	}
	
	public void GetFacebookDataToForm() {
		skateFaceData = new SkateFormData();
		skateFaceData.SetFacebookMeResult();
	}
	
	// -------------------------------------
	//EVENTS
	// -------------------------------------
	void EventLoginOk() {
		res += "EventLoginOk\n";
		// On the settings scene, connectButton must be assigned before a login completes.
		if (Application.loadedLevelName.Equals("Settings_Uga")) {
			_connectButton.SendMessage("MSGFaceIn", SendMessageOptions.DontRequireReceiver);
		}
		newState = FaceBookStates.ST_07_CONNECTED;
		Debug.Log("loginOK");
	}
	
	void EventLoginFail(P31Error err) {
		Debug.Log("loginFail");
		Debug.Log(err.message);
		res += "EventLoginFAIL\n";
		// Only the end-game scene leaves the wait state on failure; in other scenes the machine
		// stays where it was.
		if (Application.loadedLevelName.Equals("End_Game_Skate")) {
			if ( _connectButton != null ) {
				_connectButton.SendMessage("MSGFaceOut", SendMessageOptions.DontRequireReceiver);
			}
			newState = FaceBookStates.ST_03_READ_FOR_TASK;
		}
		
	}
	
	void EventMeOk(string str, object obj) {
		res += "EventMeOk\n";
		newState = FaceBookStates.ST_07_CONNECTED;
		
	}
	
	void MSGfacebokDialogCompleted() {
		res += "MSGfacebokDialogCompleted\n";
		// Re-runs the leaderboard init, which reads the session again and continues to CONNECTED
		// when it is valid.
		newState = FaceBookStates.ST_02_INIT_LEADERBOARD;
	}
	
	
	void MSGfacebokLoginError() {
		Debug.Log("Received MSGfacebokLoginError");
		res += "MSGfacebokLoginError\n";
		newState = FaceBookStates.ST_07_NOT_CONNECTED;
	}
	
	public void PostScoreToWall(int score) {
		
		// When logged out, the score is held with the wall-post action and a login is started.
		if (!loggedIn) {
			this.tempScore = score;
			this.nextAction = NEXT_ACTION_POST_TO_WALL;
			this.Login();
			return;
		}
		
		string link = "http://www.gamesite.com";	
		
		// Grouping uses the current culture: 12345 becomes "12,345" where commas separate
		// thousands.
		string message = "Beat my score of "+string.Format("{0:n0}", score)+" pts in My Mobile Game!";
		string picture = string.Empty;
		string caption = "A caption for my game.";
		
				// create the POST params Dictionary
		var postParams = new Dictionary<string, string> {
			{ "link", link },
			{ "name", message },
			{ "picture", "www.void.com" },
			{ "caption", caption }
		};
	}
	
	public void Login() {
		// Resetting to -1 makes the next SaveScore treat any non-negative score as a record until
		// GetMyScore reloads the stored best.
		_bestScore = -1;
		
		string[] loginPermission = new string[] { "publish_actions" };
		FacebookAndroid.loginWithPublishPermissions(loginPermission);
	}
	
	public void InvitePlayer() {
		FacebookAndroid.showAppInviteDialog("https://fb.me/YOUR_APP_LINK_ID", null);
	}
	
	public void PostScoreInTimeLine(int record) {
		// Example: a record of 500 gives the title "Recorde de 500 pontos!" in the share dialog.
		string title = "Recorde de " + record+" pontos!";
		string feedMessage = "Jogue People Way (Android e IOS). Tente me vencer ! Meu Recorde e de " + record+" pontos!";
		var dict = new Dictionary<string, object>();
		dict["description"] = feedMessage;
		dict["title"] = title;
		dict["contentURL"] = "http://www.facebook.com/examplestudio/";
		
		Prime31.FacebookAndroid.showFacebookShareDialog(dict);
	}
	
	/// <summary>
	/// The public DoTask methods only request a state; the work happens on the next Update.
	/// </summary>
	public void DoTaskLeaderBoardScene() {
		Debug.Log("DoTaskLeaderBoardScene");
		newState = FaceBookStates.ST_04_DO_TASK_GET_SCORES;
	}
	
	public void DoTaskPostScore() {
		newState = FaceBookStates.ST_04_DO_TASK_LOGIN;
		// Set together with the login request, so the first CONNECTED after this login runs the
		// end-game score check.
		firstTimeLogin = true;
		LogEvents.LogLoginInFacebook();
	}
	
	public void DoTaskGetOutMyFace() {
		newState = FaceBookStates.ST_11_DISCONNECT_FB;
	}
	
	public void DoTaskInviteMoreFriends() {	
		newState = FaceBookStates.ST_04_DO_TASK_INVITE_FRIENDS;
	}
	
	public void DoTaskLogIn() {
		newState = FaceBookStates.ST_04_DO_TASK_LOGIN;
		
		// Hides the mission popup if one is present before the login dialog appears.
		MenuMissionPopUp theMenuMissionPopUp =  FindObjectOfType(typeof(MenuMissionPopUp)) as MenuMissionPopUp;
		if(theMenuMissionPopUp != null){
			theMenuMissionPopUp.gameObject.SetActive(false);
		}
		
		LogEvents.LogLoginInFacebook();
	}
	
	public void GetScoreBoardEndGame() {
	}

	public void GetScoreGameplay() {
	}

	public void PostScore(int newScore) {
	}
	
	public void CheckLikeOnFanpage() {
	}
	
	public void PostOnWall(string message) {
	}
	
	void OnLevelWasLoaded(int level) {
		// Clears per-scene logs and resets the friend count, re-subscribes events, retries the
		// stored form on MainMenu, restarts the machine, and outside MainMenu, Store and Loading
		// starts the probe that holds SwitchState until it finishes.
		msg = String.Empty;
			
		res = String.Empty;
		numberFriends = -1;
		OnDisable();
		
		if (Application.loadedLevelName.Equals("MainMenu")) {
			if (trySendFormWhenPossible) {
				res += "have FORM to post...\n";
			}
			// The form is retried only when online, with a valid session and a loaded me result.
			if (internetConnection && trySendFormWhenPossible && loggedIn) {
				if (fbMeResult != null) {
					SendFormAssync();
				}
			}
		}
		
		
		currState = FaceBookStates.ST_00_IDDLE;
		newState = FaceBookStates.ST_00_LEVEL_LOADED;
		
		if (!Application.loadedLevelName.Equals("MainMenu") && !Application.loadedLevelName.Equals("Store") && !Application.loadedLevelName.Equals("Loading") ) {

			CheckInternetConnection();
		 }
		OnEnable();
		
	}
		
	public void SetGameplayBehaviour(FacebookGameplayBehavior gameplayBehaviour) {
		// Must be called before ST_02_INIT_GAMEPLAY or ShowScores for the rival HUD to be used.
		fbGameplayBehaviour = gameplayBehaviour;
	}
	// -------------------------------------
	//INTERNET CHECK
	// -------------------------------------
	void CheckInternetConnection() {
		res += "Check Internet\n";
		isCheckingInternet = true;
		StartCoroutine("CoroutineCheckConnection");
	}
	
	IEnumerator CoroutineCheckConnection() {
		// Any reply without an error counts as connected; the flag is set before
		// isCheckingInternet is released.
		string url = "https://graph.facebook.com/" + PAGE_ID;
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if (string.IsNullOrEmpty(www.error)) {
			internetConnection = true;
		}else{
			internetConnection = false;			
		}
		isCheckingInternet = false;
		
		res += "Internet="+internetConnection+"\n";
		www.Dispose();
		www = null;
	}
	
	public void EnableAssyncSendForm() {
		trySendFormWhenPossible = true;
	}
	
	void SendFormAssync() {
		// The upload starts only if the stored form string exists.
		if (PlayerPrefs.HasKey("form_enc_sql_to_send")) {
			StartCoroutine("CoroutinePostForm");
			
		}
	}
		
	IEnumerator CoroutinePostForm() {
		
		res += "BEGIN POST FORM...\n";

		string encSqlString = String.Empty;
		if (PlayerPrefs.HasKey("form_enc_sql_to_send")) {
			encSqlString = PlayerPrefs.GetString("form_enc_sql_to_send");
		}
		WWWForm wForm = new WWWForm();
		wForm.AddField("YoUsr", "YOUR_POST_USER");
		wForm.AddField("YoPwd", "YOUR_POST_PASSWORD");
		wForm.AddField("Yosqlstring", encSqlString);

		// Random.Range with integers excludes the upper bound, so the query value runs from 1 to
		// 99999.
		WWW www = new WWW(fullURL + "?v=" + UnityEngine.Random.Range(1, 100000), wForm);
		while (!www.isDone) {
			yield return www;	
		}
		if (www.error == null) {
			// A reply containing ERROR counts as a failure even without a transport error, and the
			// retry flag stays set for a later MainMenu load. Success deletes the begin flag but
			// keeps the stored form string.
			if(www.text.Contains("ERROR")){
				postOk = false;
				res += "POST FAIL: "+www.text+"\n";
			}else{
				postOk = true;
				trySendFormWhenPossible = false;
				PlayerPrefs.DeleteKey("form_begin_assync_send");
				res += "POST FORM OK\n";
			}
		} else {
			Debug.LogError("RETURN NOTHING FROM SERVER");
			Debug.LogError("POST ERROR: "+www.error);
			postOk = false;
			res += "POST FAIL: "+www.error+"\n";
		}
		
		www.Dispose();
		www = null;
	}
	
	public void ShowScoresOnEndGame() {
		// Re-runs the leaderboard init, which shows the connect button or goes on to fetch scores
		// depending on the session.
		newState = FaceBookStates.ST_02_INIT_LEADERBOARD;
	}
	
	void OnGUI() {
	}
}
