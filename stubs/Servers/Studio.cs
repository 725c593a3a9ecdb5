// Stand-in for the studio's form server, the page studio.example/post/index.php that FacebookController posts to:
// keeps each posted form as it comes, logs it as the server's log would, and answers as the page does: "OK" once
// stored, "ERROR" when there is nothing to store.
// Host-side: Servers.Studio.posts (the kept forms, oldest first); Servers.Registration.Register() puts both server
// stand-ins (this and Graph) in WWW.servers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Servers
{
	public static class Studio
	{
		public static readonly List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();

		public static object Answer(WWW www)
		{
			if (new Uri(www.url).AbsolutePath != "/post/index.php")
			{
				throw new Exception("404 Not Found");
			}
			string sql;
			if (www.form == null || !www.form.fields.TryGetValue("Yosqlstring", out sql) || sql.Length == 0)
			{
				return "ERROR: no sql";
			}
			posts.Add(new Dictionary<string, string>(www.form.fields));
			Debug.Log("studio.example: form " + posts.Count + " kept (" + string.Join(", ", www.form.fields.Keys) + ")");
			return "OK";
		}
	}

	public static class Registration
	{
		public static void Register()
		{
			WWW.servers["studio.example"] = Studio.Answer;
			WWW.servers["graph.facebook.com"] = Graph.Answer;
		}
	}
}
