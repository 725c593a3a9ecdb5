using UnityEngine;
using Prime31;

// The rate-this-app prompt: asked once, after the player has a record; "Avaliar" opens the store page.
public class AskForReview {

	const string rateButton = "Avaliar";

	public static void ShowPrompt(){
		if(PlayerPrefs.GetInt("askedForReview") == 1 || ApplicationController.instance.GetRecord() == 0)
			return;
		PlayerPrefs.SetInt("askedForReview", 1);
		PlayerPrefs.Save();
		EtceteraAndroidManager.alertButtonClickedEvent += OnAnswer;
		EtceteraBindingZalvedor.showAlertYesOrNow("Gostou do jogo?", "Avalie o jogo na loja, leva só um minuto.", rateButton, "Agora não");
	}

	static void OnAnswer(string button){
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAnswer;
		if(button == rateButton)
			EtceteraBindingZalvedor.showWebView("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE");
	}
}
