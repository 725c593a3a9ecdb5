// The host's scene builders: each static method marked [Scene("Name")] builds that scene's objects and
// inspector values, as the scene file would. Helpers here keep the builders short.
using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
	public string name;
	public SceneAttribute(string name) { this.name = name; }
}

public static partial class Scenes
{
	// Build order: Application.loadedLevel is the index here (BlocksManager keeps its blocks shown at 4, GameScene).
	static readonly string[] buildOrder = { "MainMenu", "Loader", "CharacterSelect", "Loading", "GameScene" };

	public static void RegisterAll()
	{
		Servers.Registration.Register();
		var builders = new System.Collections.Generic.SortedDictionary<string, Action>(StringComparer.Ordinal);
		foreach (Type t in typeof(Scenes).Assembly.GetTypes())
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				foreach (SceneAttribute a in m.GetCustomAttributes<SceneAttribute>())
				{
					builders[a.name] = (Action)Delegate.CreateDelegate(typeof(Action), m);
				}
			}
		}
		foreach (string name in buildOrder)
		{
			Engine.RegisterScene(name, builders[name]);
			builders.Remove(name);
		}
		foreach (var b in builders)
		{
			Engine.RegisterScene(b.Key, b.Value);
		}
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		if (tag != null)
		{
			go.tag = tag;
		}
		return go;
	}

	public static GameObject Obj(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = position;
		return go;
	}

	public static TextMesh Label(string name, GameObject parent = null, string text = "")
	{
		TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
}
