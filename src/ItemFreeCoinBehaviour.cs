/*
 * Drives one free-coin menu entry. At start it picks the icon texture for its typeItem, hooks its
 * TapGesture and refreshes how the entry looks. On press, a tap swaps in the down texture and
 * plays a sound. On recognition, it asks FreeCoinsController to run the action for this type and
 * refreshes again. Refresh shows the reward price or the check marker, depending on whether the
 * controller reports the reward as already earned, or on internet reachability for the video
 * types.
 */
using UnityEngine;
using TouchScript.Gestures;
using UnityEngine.UI;

/// <summary>
/// Componente que cuida de cada item de moedas graatis do menu
/// <para>Postar, Like, Twittar...</para>
/// </summary>
public class ItemFreeCoinBehaviour : MonoBehaviour {
	
// Objeto de preço com moeda
	public GameObject priceObject;
	
	// Objeto de mensagem de que você já ganhou essa recompensa
	public GameObject checkObject;
	
	// Tipo de item que é
	public typeFreeCoin typeItem;
	
	// Referência ao controlador de moedas grátis 
	FreeCoinsController controller;
	
	// Objeto No aspas "Renderer" que você precisa pra mudar o sprite do icone associado
	public Renderer iconFreeCoin;
	
	// Referência para casar nessa variável os icones de free coins
	public Texture textureIconPost;
	public Texture textureIconLike;
	public Texture textureIconTwitter;
	public Texture textureIconViewVideo;
	public Texture textureIconInviteFriends;
	public Texture textureIconFormulary;
	
	// Botão que tem a textura de fundo
	public Renderer buttonRenderer;
	public Texture buttonDown;
	public Texture buttonUp;
	
	// Som de botão
	public AudioClip soundPress;

	void Start () {
		
		// The controller is looked up once here and used by both Refresh and the tap handler, so a
		// FreeCoinsController must exist in the scene.
		controller = FindObjectOfType(typeof(FreeCoinsController)) as FreeCoinsController;
		
		switch (typeItem){
		case typeFreeCoin.Like:
			iconFreeCoin.material.mainTexture = textureIconLike;
			break;
		case typeFreeCoin.Post:
			iconFreeCoin.material.mainTexture = textureIconPost;
			break;
		case typeFreeCoin.Twitter:
			iconFreeCoin.material.mainTexture = textureIconTwitter;
			break;
		case typeFreeCoin.ViewVideo:
			iconFreeCoin.material.mainTexture = textureIconViewVideo;
			break;
		// The free video entry shares the video icon, but it deactivates itself when the adsfree
		// preference is 1.
		case typeFreeCoin.ViewVideoFree:
			iconFreeCoin.material.mainTexture = textureIconViewVideo;
			if(PlayerPrefs.GetInt("adsfree") == 1)
				gameObject.SetActive(false);
			break;
		case typeFreeCoin.AddFriend:
			iconFreeCoin.material.mainTexture = textureIconInviteFriends;
			break;
		case typeFreeCoin.Formulary:
			iconFreeCoin.material.mainTexture = textureIconFormulary;
			break;
		}
		
		// Without a TapGesture, the entry still displays but cannot be tapped.
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture>().StateChanged += OnStateChanged;
		}
		
		Refresh ();
	}
	
	void Update () {
	}
	
	void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch( e.State )
		{
		case Gesture.GestureState.Began:

			buttonRenderer.material.mainTexture = buttonDown;
			if( soundPress != null){
				AudioManager.PlaySFX( soundPress );
			}
			break;
		case Gesture.GestureState.Changed:
			break;
		case Gesture.GestureState.Recognized:

			buttonRenderer.material.mainTexture = buttonUp;
			// ActiveItem runs the action for this type, and Refresh follows at once. The check
			// appears right away only if the controller already reports the reward as earned.
			controller.ActiveItem( typeItem );

			Refresh();
			break;
		case Gesture.GestureState.Cancelled:
			buttonRenderer.material.mainTexture = buttonUp;
			break;
		case Gesture.GestureState.Failed:
			buttonRenderer.material.mainTexture = buttonUp;
			break;
		}
	}
	
	/// <summary>
	/// For the Like, AddFriend, Post and Twitter entries, an earned reward hides the price and the
	/// button background and shows the check; otherwise the reverse. For these types and ViewVideo,
	/// the price label, when a TextMesh child exists, gets the controller's value for that type.
	/// </summary>
	public void Refresh() {
		switch ( typeItem ){
		case typeFreeCoin.Like:
			if( controller.HasLikeInFacebook() ){
				priceObject.SetActive(false);
				buttonRenderer.enabled = false;
				checkObject.SetActive(true);
			}
			else {
				priceObject.SetActive(true);
				checkObject.SetActive(false);
				buttonRenderer.enabled = true;
			}
			if( priceObject.GetComponentInChildren<TextMesh>() != null) {
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueLikeFacebook.ToString();
			}
			break;
		case typeFreeCoin.AddFriend:
			if( controller.HasInviteFriends() ){
				priceObject.SetActive(false);
				buttonRenderer.enabled = false;
				checkObject.SetActive(true);
			}
			else {
				priceObject.SetActive(true);
				checkObject.SetActive(false);
				buttonRenderer.enabled = true;
			}
			if( priceObject.GetComponentInChildren<TextMesh>() != null) {
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueAddFriend.ToString();
			}
			break;
		case typeFreeCoin.Post:
			if( controller.HasPostInFacebook() ){
				priceObject.SetActive(false);
				buttonRenderer.enabled = false;
				checkObject.SetActive(true);
			}
			else {
				priceObject.SetActive(true);
				checkObject.SetActive(false);
				buttonRenderer.enabled = true;
			}
			if( priceObject.GetComponentInChildren<TextMesh>() != null) {
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valuePostFaceBook.ToString();
			}
			break;
		case typeFreeCoin.ViewVideo:
			// For video entries, the check marker means no connection: it shows when the internet
			// is not reachable and hides otherwise. The button background is not changed here.
			if(Application.internetReachability != NetworkReachability.NotReachable){
				checkObject.SetActive(false);
			}
			else {
				checkObject.SetActive(true);
			}
			if( priceObject.GetComponentInChildren<TextMesh>() != null) {
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueWatchMovie.ToString();
			}
			break;
		case typeFreeCoin.ViewVideoFree:
			
			if(Application.internetReachability != NetworkReachability.NotReachable){
				checkObject.SetActive(false);
			}
			else {
				checkObject.SetActive(true);
			}
			break;
		case typeFreeCoin.Twitter:
			if( controller.HasFollowInTwitter() ){
				priceObject.SetActive(false);
				buttonRenderer.enabled = false;
				checkObject.SetActive(true);
			}
			else {
				priceObject.SetActive(true);
				checkObject.SetActive(false);
				buttonRenderer.enabled = true;
			}
			if( priceObject.GetComponentInChildren<TextMesh>() != null) {
				priceObject.GetComponentInChildren<TextMesh>().text = controller.valueFollowTwitter.ToString();
			}
			break;
		case typeFreeCoin.Formulary:
			// The form entry reads its state from ApplicationController, not from the controller,
			// and leaves the price object untouched.
			if(ApplicationController.instance.SignedForm() ){
				buttonRenderer.enabled = false;
				checkObject.SetActive(true);
			}
			else {
				checkObject.SetActive(false);
				buttonRenderer.enabled = true;
			}
			break;
		}
	}

}
