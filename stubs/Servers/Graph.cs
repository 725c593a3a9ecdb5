// Stand-in for the Facebook graph host (graph.facebook.com) as the game fetches it with WWW: "/ID/picture?width=W&height=H"
// answers the profile picture, a W x H Texture2D named ID; "/ID" answers the object as JSON.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Servers
{
	public static class Graph
	{
		public static object Answer(WWW www)
		{
			Uri uri = new Uri(www.url);
			string[] path = uri.AbsolutePath.Trim('/').Split('/');
			if (path.Length == 2 && path[1] == "picture")
			{
				Dictionary<string, int> size = new Dictionary<string, int> { { "width", 50 }, { "height", 50 } };
				foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] kv = pair.Split('=');
					if (size.ContainsKey(kv[0]))
					{
						size[kv[0]] = int.Parse(kv[1]);
					}
				}
				return new Texture2D(size["width"], size["height"]) { name = path[0] };
			}
			if (path.Length == 1 && path[0].Length > 0)
			{
				return "{\"id\":\"" + path[0] + "\"}";
			}
			throw new Exception("400 Bad Request");
		}
	}
}
