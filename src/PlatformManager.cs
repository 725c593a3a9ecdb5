using UnityEngine;

/// <summary>
/// Maps Application.platform to ANDROID or IOS, and every other platform to EDITOR.
/// </summary>
public class PlatformManager {

	public static PlatformTarget getPlatformTarget(){
		switch(Application.platform){
		case RuntimePlatform.Android:
			return PlatformTarget.ANDROID;
		case RuntimePlatform.IPhonePlayer:
			return PlatformTarget.IOS;
		default:
			return PlatformTarget.EDITOR;
		}
	}
}
