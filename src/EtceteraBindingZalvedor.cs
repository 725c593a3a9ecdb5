/*
 * Wraps the EtceteraAndroid progress, web view, alert and mail calls behind one static method per
 * action, choosing by PlatformManager's target. On Android each call goes to the plugin; in the
 * editor it only writes a log line; on iOS no case matches, so nothing happens.
 */
using UnityEngine;
using Prime31;

// Routes Etcetera calls by platform as ChartBoostBindingZalvedor does: Android calls the plugin, the editor logs.
public class EtceteraBindingZalvedor : MonoBehaviour
{
	public static void hideActivityView(){
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				EtceteraAndroid.hideProgressDialog();
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("ETCETERA: hideActivityView()");
			break;
		}
	}

	public static void showWebView(string url){
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				EtceteraAndroid.showWebView(url);
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("ETCETERA: showWebView - " + url);
			break;
		}
	}

	/// <summary>
	/// Two-button alert: the yes and no labels are passed in that order.
	/// </summary>
	public static void showAlertYesOrNow(string title, string message, string yes, string no){
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				EtceteraAndroid.showAlert(title, message, yes, no);
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("ETCETERA: alert - " + title + ": " + message + " [" + yes + "] [" + no + "]");
			break;
		}
	}

	// A second button shows only when its label is not empty.
	public static void showAlertWithTitleMessageAndButton(string title, string message, string button, string otherButton = ""){
		if(!string.IsNullOrEmpty(otherButton)){
			// With a second label the call becomes the two-button alert.
			showAlertYesOrNow(title, message, button, otherButton);
			return;
		}
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				EtceteraAndroid.showAlert(title, message, button);
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("ETCETERA: alert - " + title + ": " + message + " [" + button + "]");
			break;
		}
	}

	public static bool isEmailAvailable(){
		// Off Android this is always false and the plugin is never asked.
		return PlatformManager.getPlatformTarget() == PlatformTarget.ANDROID && EtceteraAndroid.isEmailAvailable();
	}

	public static void showMailComposer(string to, string subject, string body, bool isHtml){
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				EtceteraAndroid.showEmailComposer(to, subject, body, isHtml);
			break;
			case PlatformTarget.EDITOR:
				// The editor log line leaves out the body.
				Debug.Log("ETCETERA: mail to " + to + " - " + subject);
			break;
		}
	}
}
