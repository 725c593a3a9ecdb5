// Stand-in for Prime31's Chartboost plug-in (Android ads): each call is recorded, no ad is shown.
using System.Collections.Generic;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		// Host-side: every call, in order, as "name argument".
		public static List<string> calls = new List<string>();

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { calls.Add("init " + appId); }
		public static void cacheInterstitial(string location) { calls.Add("cacheInterstitial " + location); }
		public static void showInterstitial(string location) { calls.Add("showInterstitial " + location); }
		public static void cacheMoreApps(string location) { calls.Add("cacheMoreApps " + location); }
		public static void showMoreApps(string location) { calls.Add("showMoreApps " + location); }
	}
}
