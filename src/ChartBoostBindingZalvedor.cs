/*
 * Static wrappers pick a behaviour from the platform that PlatformManager reports. On Android each
 * call goes to the Prime31 ChartboostAndroid plugin, in the editor it only writes a Debug.Log
 * line, and on iOS or any other target it does nothing. No state is kept between calls, so each
 * call depends only on its arguments and the current platform.
 */
using UnityEngine;
using Prime31;

public class ChartBoostBindingZalvedor : MonoBehaviour
{

	public static bool isCached = false;

	public static void init( string appId, string appSignature){
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform){
			// The iOS case is an empty branch, so on iOS this call has no effect, the same as the
			// default case.
			case PlatformTarget.IOS:
			break;
			
			case PlatformTarget.ANDROID:
				// The third argument is passed as a fixed false. In the editor only the app id is
				// logged, so calls can be traced without the plugin.
				ChartboostAndroid.init(appId, appSignature, false);
			break;
			case PlatformTarget.EDITOR:
				Debug.Log("INIT CHARTBOOST: "+ appId);
			break;
			default:
			break;
		}
	}

	public static void cacheInterstitial(string location){
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform){
			case PlatformTarget.IOS:
			break;

			case PlatformTarget.ANDROID:
			ChartboostAndroid.cacheInterstitial(location);
			break;

			case PlatformTarget.EDITOR:
				Debug.Log("CHARTBOOST: cacheInterstitial -  "+ location);
			break;
			default:
			break;

		}
	}

	public static void showInterstitial(string location){
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform){
			case PlatformTarget.IOS:
			break;

			case PlatformTarget.ANDROID:
				ChartboostAndroid.showInterstitial(location);
			break;

			case PlatformTarget.EDITOR:
			Debug.Log("CHARTBOOST: showInterstitial -  "+ location);
			break;

			default:
			break;

		}
	}
	
	public static void cacheMoreApps(){
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch (platform) {
		case PlatformTarget.IOS:
			break;

		case PlatformTarget.ANDROID:
			// The more-apps calls pass the fixed location string "None" instead of taking a
			// location argument, unlike the interstitial calls.
			ChartboostAndroid.cacheMoreApps("None");
			break;

		case PlatformTarget.EDITOR:
			Debug.Log("CHARTBOOST: cacheMoreApps()");
			break;

		default:
			break;
		}
	}

	public static void showMoreApps(){
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch(platform){
		case PlatformTarget.IOS:
			break;
			
		case PlatformTarget.ANDROID:
			ChartboostAndroid.showMoreApps("None");
			break;
			
		case PlatformTarget.EDITOR:
			Debug.Log("CHARTBOOST: showMoreApps()");
			break;
		default:
			break;
		
		}
	}

}
