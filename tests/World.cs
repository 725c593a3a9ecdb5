using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world: no objects, fresh PlayerPrefs, no Facebook account, the host's scene builders; it fails
// on any exception a script logged.
public abstract class World : IDisposable
{
	static World()
	{
		Scenes.RegisterAll();
	}

	protected World()
	{
		Engine.Reset();
		UnityEngine.Random.seed = 1;
		Prime31.EtceteraAndroid.Reset();
		Prime31.Facebook.Reset();
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	protected void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	protected string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string c in commands)
		{
			Commands.Run(c, output);
		}
		return output.ToString();
	}

	protected static GameControl Gc { get { return GameControl._instance; } }

	// Runs frames until the condition holds, at most the given seconds of frames.
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int i = (int)(seconds * 30); i > 0 && !condition(); i--)
		{
			Engine.Step();
		}
		return condition();
	}

	// Any object of that name, active or not.
	protected static GameObject Named(string name)
	{
		return Engine.Objects.First(o => o != null && o.name == name);
	}

	protected static string Text(string name)
	{
		return Commands.Find(name).GetComponent<TextMesh>().text;
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.filePath);
		Assert.Empty(Engine.Errors.Select(e => e.ToString()));
	}
}
