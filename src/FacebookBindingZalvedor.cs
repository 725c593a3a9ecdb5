using UnityEngine;
using Prime31;

// Routes Facebook session calls by platform as ChartBoostBindingZalvedor does: only Android has a session.
public class FacebookBindingZalvedor : MonoBehaviour
{
	public static bool isSessionValid(){
		return PlatformManager.getPlatformTarget() == PlatformTarget.ANDROID && FacebookAndroid.isSessionValid();
	}

	// Logs in through the installed Facebook app only (single sign-on).
	public static void setSessionLoginBehavior(){
		switch(PlatformManager.getPlatformTarget()){
			case PlatformTarget.ANDROID:
				FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SSO_ONLY);
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("FACEBOOK: setSessionLoginBehavior(SSO_ONLY)");
			break;
		}
	}
}
