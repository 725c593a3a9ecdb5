// Builders of the Facebook scenes: leaderboard (the friends' scores), End_Game_Skate (the results, the friends'
// scores and the survey form pop-up), Settings_Uga (the Facebook button and the way back) and FieldsForm (the
// 3D-text form, which no scene name reaches), and the pieces other builders share: FacebookCheckObj (FacebookCheck
// with the prefab of the persistent FacebookController and its FormController), SkateFormObj (the survey form) and
// FriendToBeat (the run's).
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The leaderboard scene puts the friends' list at the scene root (parent null) and the connect
	/// button beside it; like every Facebook builder here, it runs FacebookCheckObj first.
	/// </summary>
	[Scene("leaderboard")]
	static void Leaderboard()
	{
		FacebookCheckObj();
		FbLeaderboard(null);
		FbConnectButton();
	}

	[Scene("End_Game_Skate")]
	static void EndGameSkate()
	{
		FacebookCheckObj();
		// The results panel: each number is a pair of labels, a text and its shadow, all under one
		// Window object that also holds both character objects and the nested friends' list.
		DeathHudBehaviour hud = Obj("Results").AddComponent<DeathHudBehaviour>();
		hud.window = Obj("Window", hud.gameObject);
		hud.points = Label("Points", hud.window);
		hud.pointsShadow = Label("PointsShadow", hud.window);
		hud.coins = Label("Coins", hud.window);
		hud.coinsShadow = Label("CoinsShadow", hud.window);
		hud.currentCoins = Label("MatchCoins", hud.window);
		hud.currentCoinsShadow = Label("MatchCoinsShadow", hud.window);
		hud.idol = Label("Idols", hud.window);
		hud.idolShadow = Label("IdolsShadow", hud.window);
		hud.charMan = Obj("CharMan", hud.window);
		hud.charGirl = Obj("CharGirl", hud.window);
		// FbLeaderboard returns the board on the list's items object, so userRecords is that items
		// object, not the scrolling list around it.
		hud.userRecords = FbLeaderboard(hud.window).gameObject;
		// The three egg pop-ups start inactive, each with a one-second "popUpEggStart" clip from
		// FbPopUp.
		hud.popUpNovoOvo = FbPopUp("PopUpNewEgg", hud.gameObject);
		hud.popUpNinhoCheio = FbPopUp("PopUpNestsFull", hud.gameObject);
		hud.popUpOvoChocado = FbPopUp("PopUpEggHatched", hud.gameObject);
		hud.popUpForm = SkateFormObj(hud.gameObject);
		hud.bgMusic = hud.gameObject.AddComponent<AudioSource>();
		// The end-game message is a root label, not a child of the connect button; the button only
		// holds a reference to it.
		FbConnectButton().endGameMessage = Label("EndGameMessage", null, "Conecte-se e compare seus pontos").gameObject;
		FacebookEndGameBtn end = Obj("FacebookEndGame").AddComponent<FacebookEndGameBtn>();
		end.gameObject.AddComponent<UnityEngine.UI.Image>();
		// A UI Image and Button on the same object make it clickable; the click calls the
		// component's LoadScene, whose target is set just below.
		end.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(end.LoadScene);
		end.loadSceneName = "leaderboard";
	}

	[Scene("Settings_Uga")]
	static void SettingsUga()
	{
		FacebookCheckObj();
		FbConnectButton();
		// Back goes to MainMenu through a LoadSceneButton, and GoBackOnEscape gets an object of
		// its own.
		MenuTap<LoadSceneButton>("Back").loadSceneName = "MainMenu";
		Obj("Escape").AddComponent<GoBackOnEscape>();
	}

	// The 3D-text form: FieldsController over its fields (tap to focus, typed on the touch-screen keyboard), Send
	// (ButtonSendMessage, enabled by the controller) and Done, which closes the keyboard.
	[Scene("FieldsForm")]
	static void FieldsForm()
	{
		FieldsController form = Obj("Form").AddComponent<FieldsController>();
		// Three parallel arrays, one entry per field. The loop runs over names.Length, so
		// validators and maxChars must be at least as long. Index 1, for example, is "email" with
		// EMAIL and 40 characters.
		string[] names = { "name", "email", "age", "month", "year", "city", "state" };
		FormValidatorType[] validators = { FormValidatorType.NOT_EMPTY, FormValidatorType.EMAIL, FormValidatorType.AGE, FormValidatorType.NUMBER_MONTH, FormValidatorType.NUMBER_YEAR, FormValidatorType.NOT_EMPTY, FormValidatorType.UF_BRAZIL };
		int[] maxChars = { 30, 40, 2, 2, 4, 30, 2 };
		// The three 1x1 state textures are shared by every field.
		Texture2D invalid = new Texture2D(1, 1) { name = "FieldInvalid" }, selected = new Texture2D(1, 1) { name = "FieldSelected" }, unselected = new Texture2D(1, 1) { name = "FieldUnselected" };
		form.objectFields = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Labels are named by position and field, so i = 0 gives "_01_name" and i = 6 gives
			// "_07_state".
			FieldBehaviour f = Label("_0" + (i + 1) + "_" + names[i], form.gameObject).gameObject.AddComponent<FieldBehaviour>();
			f.gameObject.AddComponent<TapGesture>();
			f.fieldName = names[i];
			f.validatorType = validators[i];
			f.maxChars = maxChars[i];
			f.limitToCollider = false;
			// Index 1 (email) gets the email keyboard, indexes 2 to 4 (age, month, year) get the
			// number pad, and every other field gets the default keyboard.
			f.keyboardType = i == 1 ? TouchScreenKeyboardType.EmailAddress : i >= 2 && i <= 4 ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.Default;
			f.fieldBackground = Obj(f.name + "Bg", f.gameObject).AddComponent<MeshRenderer>();
			f.fieldBoxCollider = f.gameObject.AddComponent<BoxCollider>();
			f.textureFieldInvalid = invalid;
			f.textureFieldSelected = selected;
			f.textureFieldUnselected = unselected;
			form.objectFields[i] = f.gameObject;
		}
		// Send's ButtonSendMessage carries "GetFieldsData" and starts disabled; Done carries
		// "HideKeyboard" and stays enabled.
		form.sendButton = EggsButton<ButtonSendMessage>("Send", form.gameObject, "GetFieldsData");
		form.sendButton.GetComponent<ButtonSendMessage>().enabled = false;
		EggsButton<ButtonSendMessage>("Done", form.gameObject, "HideKeyboard");
	}

	// FacebookCheck, which instantiates the FacebookController prefab unless one lives already, and FaceBookInit.
	public static void FacebookCheckObj()
	{
		// Each call makes a new prefab object, with an 8x8 placeholder face texture and a
		// FormController on the same object as the FacebookController.
		GameObject prefab = Engine.Prefab(new GameObject("FacebookController"));
		prefab.AddComponent<FacebookController>().faceNotFound = new Texture2D(8, 8) { name = "FaceNotFound" };
		prefab.AddComponent<FormController>();
		GameObject check = Obj("FacebookCheck");
		check.AddComponent<FacebookCheck>().facePrefab = prefab;
		check.AddComponent<FaceBookInit>();
	}

	// The survey form pop-up (SkateForm), inactive. A field's button stands for its InputField's end of edit.
	public static GameObject SkateFormObj(GameObject parent)
	{
		SkateForm form = Obj("SkateForm", parent).AddComponent<SkateForm>();
		form.gameObject.SetActive(false);
		// The Nome and Idade buttons are also the form's text fields, because the Text goes on the
		// same object as the Button.
		form.fieldNome = FormUIButton("Nome", form, form.SetNome).gameObject.AddComponent<UnityEngine.UI.Text>();
		form.fieldIdade = FormUIButton("Idade", form, form.SetIdade).gameObject.AddComponent<UnityEngine.UI.Text>();
		// The choice buttons pass fixed strings: "Masculino"/"Feminino" for sex and "Sim"/"Nao"
		// for skating.
		FormUIButton("Masculino", form, () => form.SetSexo("Masculino"));
		FormUIButton("Feminino", form, () => form.SetSexo("Feminino"));
		FormUIButton("AndaDeSkate", form, () => form.SetSkate("Sim"));
		FormUIButton("NaoAndaDeSkate", form, () => form.SetSkate("Nao"));
		// Enviar starts non-interactable, and unlike the field buttons it does not call CheckForm.
		form.send = Obj("Enviar", form.gameObject).AddComponent<UnityEngine.UI.Button>();
		form.send.onClick.AddListener(form.SendForm);
		form.send.interactable = false;
		return form.gameObject;
	}

	// The run's friend to beat (FacebookGameplayBehavior), with the FacebookCheck it needs.
	public static void FriendToBeat(GameObject parent)
	{
		// GameScene calls FriendToBeat, so the run gets its own FacebookCheck through this call.
		FacebookCheckObj();
		FacebookGameplayBehavior fb = Obj("FriendToBeat", parent).AddComponent<FacebookGameplayBehavior>();
		fb.gameObject.AddComponent<MeshRenderer>();
		fb.scoreText = Label("FriendToBeatScore", fb.gameObject).gameObject;
		fb.scoreText.AddComponent<MeshRenderer>();
		fb.faceTexture = Obj("FriendToBeatFace", fb.gameObject);
		fb.faceTexture.AddComponent<MeshRenderer>();
		// The gameplay behaviour holds its own placeholder face texture, separate from the
		// controller prefab's.
		fb.textureFaceNotFound = new Texture2D(8, 8) { name = "FaceNotFound" };
	}

	static UnityEngine.UI.Button FormUIButton(string name, SkateForm form, System.Action click)
	{
		UnityEngine.UI.Button b = Obj(name, form.gameObject).AddComponent<UnityEngine.UI.Button>();
		// UnityEvent listeners run in the order they were added, so the button's own setter runs
		// first and CheckForm then sees the value it just set.
		b.onClick.AddListener(click);
		b.onClick.AddListener(form.CheckForm);
		return b;
	}

	// A list scrolled by drag (SwipeScriptItens on a simple-tap gesture) with its items under itemsName.
	static SwipeScriptItens SwipeList(string name, GameObject parent, string itemsName, float offsetScroll)
	{
		// The drag area needs both the simple-tap gesture and a BoxCollider on the list object.
		// The items container and the scroll thumb are its children.
		SwipeScriptItens swipe = Obj(name, parent).AddComponent<SwipeScriptItens>();
		swipe.gameObject.AddComponent<SimpleTapGesture>();
		swipe.gameObject.AddComponent<BoxCollider>();
		swipe.itens = Obj(itemsName, swipe.gameObject);
		swipe.scroll = Obj("ScrollThumb", swipe.gameObject);
		// The scroll speed is fixed at 5 for every list; only the offset comes from the caller (4
		// for the friends' list).
		swipe.speed = 5;
		swipe.offsetScroll = offsetScroll;
		return swipe;
	}

	// The friends' list: a row (UserRecordFrame) per friend under Friends, scrolled by SwipeScriptItens.
	static LearderBoardBehaviour FbLeaderboard(GameObject parent)
	{
		SwipeScriptItens swipe = SwipeList("FriendsList", parent, "Friends", 4);
		LearderBoardBehaviour board = swipe.itens.AddComponent<LearderBoardBehaviour>();
		board.swipeItens = swipe;
		// The row template is a new prefab on each call. Its two labels and photo renderer are its
		// children, and the board copies rows from it.
		UserRecordFrame row = Engine.Prefab(new GameObject("Friend")).AddComponent<UserRecordFrame>();
		row.name = Label("FriendName", row.gameObject);
		row.record = Label("FriendRecord", row.gameObject);
		row.photo = Obj("FriendPhoto", row.gameObject);
		row.photo.AddComponent<MeshRenderer>();
		board.friendPrefab = row.gameObject;
		return board;
	}

	static ConnectFacebookBehaviour FbConnectButton()
	{
		// The connect button is always created at the scene root. Its label starts with the login
		// text, and the loading icon's renderer starts disabled.
		ConnectFacebookBehaviour b = Obj("ConnectFacebook").AddComponent<ConnectFacebookBehaviour>();
		b.gameObject.AddComponent<TapGesture>();
		b.loginMessage = "Conectar ao Facebook";
		b.logoutMessage = "Sair do Facebook";
		b.errorMessage = "Sem conexao com a internet";
		b.message = Label("FacebookLabel", b.gameObject, b.loginMessage);
		b.buttonBg = Obj("FacebookButton", b.gameObject);
		b.buttonBg.AddComponent<MeshRenderer>();
		b.buttonUp = new Texture2D(1, 1) { name = "ButtonUp" };
		b.buttonDown = new Texture2D(1, 1) { name = "ButtonDown" };
		b.loadingIcon = Obj("FacebookLoading", b.gameObject);
		b.loadingIcon.AddComponent<MeshRenderer>().enabled = false;
		return b;
	}

	static GameObject FbPopUp(string name, GameObject parent)
	{
		GameObject o = Obj(name, parent);
		// The clip is one second long and is registered under its own name, so "popUpEggStart"
		// plays it; the pop-up itself starts inactive.
		o.AddComponent<Animation>().AddClip(new AnimationClip("popUpEggStart", 1), "popUpEggStart");
		o.SetActive(false);
		return o;
	}
}
