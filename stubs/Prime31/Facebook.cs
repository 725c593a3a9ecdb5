// Stand-in for Prime31's Facebook plug-in (Android): a sign-in stand-in. The host signs a player in and
// adds friends with scores; login opens a session for that player, the graph calls answer from it, and
// posted scores are kept. Answers and events arrive on a later frame, as the native callbacks do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET, POST }

	public enum FacebookSessionLoginBehavior { SSO_WITH_FALLBACK, SSO_ONLY, SUPPRESS_SSO }

	public class P31Error
	{
		public string message { get; private set; }
		public P31Error(string message) { this.message = message; }
		public override string ToString() { return message; }
	}

	public class FacebookMeResult
	{
		public string id, name, first_name, last_name;
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void Opened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
		internal static void Failed(P31Error e) { if (loginFailedEvent != null) loginFailedEvent(e); }
		internal static void Reset() { sessionOpenedEvent = null; loginFailedEvent = null; }
	}

	public static class FacebookAndroid
	{
		// Host-side: the last login behaviour set, the invite links and share dialogs shown.
		public static FacebookSessionLoginBehavior loginBehavior;
		public static List<string> invites = new List<string>();
		public static List<Dictionary<string, object>> shares = new List<Dictionary<string, object>>();

		public static void init(bool printDebugOutput) { }
		public static bool isSessionValid() { return Facebook.instance.session; }
		public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior) { FacebookAndroid.loginBehavior = loginBehavior; }
		public static List<object> getSessionPermissions() { return new List<object>(Facebook.instance.permissions); }
		public static void loginWithReadPermissions(string[] permissions) { Facebook.instance.Login(permissions); }
		public static void loginWithPublishPermissions(string[] permissions) { Facebook.instance.Login(permissions); }
		public static void logout() { Facebook.instance.session = false; Facebook.instance.permissions.Clear(); }
		/// <summary>
		/// No dialog appears in this stub and previewImageUrl is ignored; only the link is
		/// recorded, whereas the plug-in opens Facebook's app-invite dialog.
		/// </summary>
		public static void showAppInviteDialog(string appLinkUrl, string previewImageUrl) { invites.Add(appLinkUrl); }
		/// <summary>
		/// Only the parameters are recorded here; no share dialog opens, unlike the plug-in.
		/// </summary>
		public static void showFacebookShareDialog(Dictionary<string, object> parameters) { shares.Add(parameters); }
	}

	public class Facebook
	{
		class User
		{
			public string id, name;
			public int? score;
		}

		public static Facebook instance { get; private set; } = new Facebook();

		User player;
		readonly List<User> friends = new List<User>();
		internal bool session;
		internal readonly List<string> permissions = new List<string>();
		// Host-side: every score posted, in order.
		public List<int> postedScores = new List<int>();

		// Host-side: the account signed in on the device; friends and their scores on the app.
		public void signIn(string id, string name) { player = new User { id = id, name = name }; }
		public void addFriend(string id, string name, int score) { friends.Add(new User { id = id, name = name, score = score }); }

		// Host-side: a fresh device (no account, no session, no listeners).
		public static void Reset()
		{
			instance = new Facebook();
			FacebookAndroid.invites.Clear();
			FacebookAndroid.shares.Clear();
			FacebookManager.Reset();
		}

		internal void Login(string[] asked)
		{
			Later(() =>
			{
				if (player == null || Application.internetReachability == NetworkReachability.NotReachable)
				{
					FacebookManager.Failed(new P31Error(player == null ? "No Facebook account signed in" : "Network unreachable"));
					return;
				}
				session = true;
				permissions.AddRange(asked.Except(permissions));
				FacebookManager.Opened();
			});
		}

		public void graphRequest(string graphPath, Action<string, object> completionHandler) { graphRequest(graphPath, HTTPVerb.GET, null, completionHandler); }
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler) { graphRequest(graphPath, httpMethod, null, completionHandler); }

		// The answer is the graph's JSON decoded: Hashtable, ArrayList, double.
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			string error = null;
			object result = null;
			// Anything after '?' is dropped, so query parameters such as fields have no effect
			// here, unlike the Graph API, which honours them.
			try { result = Decoded(Graph(graphPath.Split('?')[0], httpMethod, parameters)); }
			catch (Exception e) { error = e.Message; }
			Later(() => completionHandler(error, result));
		}

		public void postScore(int score, Action<bool> completionHandler)
		{
			bool ok = session && permissions.Contains("publish_actions");
			if (ok) Post(score);
			Later(() => completionHandler(ok));
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			FacebookMeResult me = null;
			if (session)
			{
				int space = player.name.IndexOf(' ');
				me = new FacebookMeResult { id = player.id, name = player.name, first_name = space < 0 ? player.name : player.name.Substring(0, space), last_name = space < 0 ? "" : player.name.Substring(space + 1) };
			}
			string error = session ? null : NoSession;
			Later(() => completionHandler(error, me));
		}

		// The scores on the app (userId is the app's id) or of one user ("me"), as Dictionary<string, object> and List<object>.
		public void getScores(string userId, Action<string, object> completionHandler)
		{
			object result = session ? Data(Scores(userId != "me" && userId != player.id)) : null;
			string error = session ? null : NoSession;
			Later(() => completionHandler(error, result));
		}

		const string NoSession = "An active access token must be used to query information about the current user.";

		object Graph(string path, HTTPVerb verb, Dictionary<string, object> parameters)
		{
			if (!session) throw new Exception(NoSession);
			if (verb == HTTPVerb.POST)
			{
				if (path != "me/scores" || parameters == null || !parameters.ContainsKey("score")) throw new Exception("Unsupported request: POST " + path);
				if (!permissions.Contains("publish_actions")) throw new Exception("(#200) Requires extended permission: publish_actions");
				Post(int.Parse(parameters["score"].ToString()));
				return new Dictionary<string, object> { { "success", true } };
			}
			switch (path)
			{
				case "me": return Person(player);
				case "me/scores": return Data(Scores(false));
				case "me/friends": return Data(friends.Select(f => (object)Person(f)).ToList());
				case "me/permissions": return Data(permissions.Select(p => (object)new Dictionary<string, object> { { "permission", p }, { "status", "granted" } }).ToList());
			}
			if (path.EndsWith("/scores")) return Data(Scores(true));
			throw new Exception("Unsupported request: GET " + path);
		}

		void Post(int score)
		{
			postedScores.Add(score);
			player.score = score;
		}

		List<object> Scores(bool withFriends)
		{
			IEnumerable<User> users = withFriends ? friends.Concat(new[] { player }) : new[] { player };
			return users.Where(u => u.score != null).OrderByDescending(u => u.score)
				.Select(u => (object)new Dictionary<string, object> { { "user", Person(u) }, { "score", u.score.Value } }).ToList();
		}

		static Dictionary<string, object> Person(User u) { return new Dictionary<string, object> { { "id", u.id }, { "name", u.name } }; }

		static Dictionary<string, object> Data(List<object> list) { return new Dictionary<string, object> { { "data", list } }; }

		static object Decoded(object o)
		{
			Dictionary<string, object> d = o as Dictionary<string, object>;
			if (d != null)
			{
				Hashtable h = new Hashtable();
				foreach (KeyValuePair<string, object> kv in d) h[kv.Key] = Decoded(kv.Value);
				return h;
			}
			List<object> l = o as List<object>;
			if (l != null) return new ArrayList(l.Select(Decoded).ToList());
			return o is int ? (double)(int)o : o;
		}

		static void Later(Action a) { Callbacks.Later(a); }
	}

	// Delivers the plug-in's answers on a later frame, as the native side does through its manager object.
	class Callbacks : MonoBehaviour
	{
		static Callbacks current;
		readonly Queue<Action> queue = new Queue<Action>();

		internal static void Later(Action a)
		{
			if (current == null)
			{
				GameObject go = new GameObject("prime31");
				DontDestroyOnLoad(go);
				current = go.AddComponent<Callbacks>();
			}
			current.queue.Enqueue(a);
		}

		void Update()
		{
			for (int n = queue.Count; n > 0; n--) queue.Dequeue()();
		}
	}
}
