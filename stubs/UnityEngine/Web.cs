// Stand-in for UnityEngine's WWW and WWWForm: a request goes to the in-process server registered for its host name; no socket is opened.
// Host-side: WWW.servers (host name -> func reading url/form, returning a string or a Texture2D, or throwing: its Message becomes error).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	public class WWW : IDisposable
	{
		public static readonly Dictionary<string, Func<WWW, object>> servers = new Dictionary<string, Func<WWW, object>>();

		public readonly string url;
		public readonly WWWForm form;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }
		Texture2D tex;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			this.form = form;
			text = "";
			Func<WWW, object> server;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !servers.TryGetValue(uri.Host, out server))
				error = "Could not resolve host";
			else
			{
				try
				{
					object answer = server(this);
					tex = answer as Texture2D;
					if (tex == null) text = answer as string ?? "";
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			}
			isDone = true;
		}

		// As in Unity, an answer that is not an image gives the 8x8 "?" texture.
		public Texture2D texture { get { return tex ?? new Texture2D(8, 8); } }

		public void Dispose() { }
	}
}
