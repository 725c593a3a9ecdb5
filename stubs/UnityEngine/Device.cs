// Stand-in for UnityEngine's device side: Input (keys, accelerometer, location), Screen, SystemInfo, PlayerPrefs (kept in a file), TouchScreenKeyboard and their enums.
// Host-side: Input.PressKey(KeyCode), Input.acceleration (settable), Input.location.status/lastData (settable),
// PlayerPrefs.filePath (settable; loads that file), PlayerPrefs.keys (the saved keys), TouchScreenKeyboard.current (the last one opened).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 acceleration;
		public static readonly LocationService location = new LocationService();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static void PressKey(KeyCode key) { down.Add(key); }

		internal static void EndFrame() { down.Clear(); }
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo
	{
		public float latitude, longitude, altitude, horizontalAccuracy, verticalAccuracy;
		public double timestamp;
	}

	/// <summary>
	/// status and lastData change only when the host sets them, and there is no Start or Stop as in
	/// Unity, so a script that starts the service sees no change of status.
	/// </summary>
	public class LocationService
	{
		public LocationServiceStatus status;
		public LocationInfo lastData;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// These values stay fixed unless the host changes them, while Unity reports the real
		/// display.
		/// </summary>
		public static int width = 720, height = 1280;
		public static float dpi = 320;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class SystemInfo
	{
		/// <summary>
		/// A new identifier is made each time the process runs, while Unity keeps one per device
		/// across runs.
		/// </summary>
		static readonly string id = Guid.NewGuid().ToString("N");

		public static string deviceUniqueIdentifier { get { return id; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string path = "playerprefs.prefs";

		public static string filePath
		{
			get { return path; }
			set { path = value; prefs = null; }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							string[] p = line.Split('\t');
							if (p.Length == 3)
								prefs[Unescape(p[1])] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)Unescape(p[2]);
						}
				}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		static void Write()
		{
			var lines = new List<string>();
			foreach (var kv in Prefs)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Escape(kv.Value.ToString());
				lines.Add(t + "\t" + Escape(kv.Key) + "\t" + v);
			}
			File.WriteAllLines(path, lines);
		}

		/// <summary>
		/// Every change is written to the file at once, while Unity writes PlayerPrefs to disk only
		/// on Save or when the application quits.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Write(); }

		static T Get<T>(string key, T def)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : def;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Write(); }
		public static void DeleteAll() { Prefs.Clear(); Write(); }
		public static void Save() { Write(); }

		public static IEnumerable<string> keys { get { return Prefs.Keys; } }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;

		public string text;
		public bool active, done;
		public TouchScreenKeyboardType type;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline)
		{
			current = new TouchScreenKeyboard { text = text, type = keyboardType, active = true };
			return current;
		}
	}
}
