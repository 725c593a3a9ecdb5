// The host's commands (README lists them): each plays a touch, key, sensor or wait on the running
// scenes, or prints what they show. Tests run the same commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Prime31;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Index of the next Engine.Log entry that Show prints, so each show prints only the entries
	/// added since the one before.
	/// </summary>
	static int shownLog;

	public static void Run(string line, TextWriter output)
	{
		// Repeated spaces collapse and a blank line does nothing; arguments are then read by
		// position, so a missing one throws.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return;
		}
		// All arguments after the command word, rejoined with single spaces; only answer reads it.
		string rest = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
		case "tap":
			// Both tap gesture kinds on the named object get Began and then Ended within this one
			// call.
			foreach (Gesture g in Gestures(w[1], typeof(TapGesture), typeof(SimpleTapGesture)))
			{
				g.SetState(Gesture.GestureState.Began);
				g.SetState(Gesture.GestureState.Ended);
			}
			break;
		case "press":
			Each(w[1], typeof(PressGesture), Gesture.GestureState.Ended);
			break;
		case "release":
			Each(w[1], typeof(ReleaseGesture), Gesture.GestureState.Ended);
			break;
		case "hold":
			// The long press stays in Began while the engine runs for the given amount, then ends.
			Each(w[1], typeof(LongPressGesture), Gesture.GestureState.Began);
			Engine.Run(Number(w[2]));
			Each(w[1], typeof(LongPressGesture), Gesture.GestureState.Ended);
			break;
		case "flick":
			// Any direction word other than left, right or up flicks down; every flick is 300
			// screen units long.
			Vector2 v = w[1] == "left" ? new Vector2(-300, 0) : w[1] == "right" ? new Vector2(300, 0) : w[1] == "up" ? new Vector2(0, 300) : new Vector2(0, -300);
			// A flick goes to every active FlickGesture, not to a named object; the list is copied
			// before any state changes.
			foreach (FlickGesture f in Active().SelectMany(o => o.GetComponents<FlickGesture>()).ToList())
			{
				f.ScreenFlickVector = v;
				f.SetState(Gesture.GestureState.Ended);
			}
			break;
		case "drag":
			Vector3 d = new Vector3(Number(w[2]), Number(w[3]), 0);
			// Each gesture starts at the screen centre, moves by the two numbers and ends, with an
			// engine step after Began and after Changed so each phase falls on its own frame;
			// "drag Side 40 0" ends 40 units right of centre.
			foreach (Gesture g in Gestures(w[1], typeof(PanGesture), typeof(SimpleTapGesture)))
			{
				PanGesture p = g as PanGesture;
				g.ScreenPosition = new Vector2(Screen.width / 2, Screen.height / 2);
				g.SetState(Gesture.GestureState.Began);
				Engine.Step();
				g.ScreenPosition += new Vector2(d.x, d.y);
				if (p != null)
				{
					p.WorldDeltaPosition = d;
				}
				g.SetState(Gesture.GestureState.Changed);
				Engine.Step();
				if (p != null)
				{
					// Only the Changed phase carries the world delta; it is zeroed again before
					// Ended.
					p.WorldDeltaPosition = Vector3.zero;
				}
				g.SetState(Gesture.GestureState.Ended);
			}
			break;
		case "click":
			// Unity sends no click to a button that is not interactable, nor through an image turned off.
			UnityEngine.UI.Button button = Find(w[1]).GetComponent<UnityEngine.UI.Button>();
			UnityEngine.UI.Image image = button.GetComponent<UnityEngine.UI.Image>();
			if (button.interactable && (image == null || image.enabled))
			{
				button.onClick.Invoke();
			}
			break;
		case "type":
			// Everything after the object name is the text, so it may contain spaces.
			string text = string.Join(" ", w.Skip(2));
			UnityEngine.UI.Text field = Find(w[1]).GetComponentInChildren<UnityEngine.UI.Text>();
			if (field != null)
			{
				field.text = text;
			}
			else
			{
				// With no Text under the object, the text goes to the open on-screen keyboard.
				TouchScreenKeyboard.current.text = text;
			}
			break;
		case "answer":
			// With no label the prompt is cancelled; otherwise the alert is answered with the
			// whole label.
			if (rest == "")
			{
				EtceteraAndroid.cancelPrompt();
			}
			else
			{
				EtceteraAndroid.answerAlert(rest);
			}
			break;
		case "key":
			// Key names must match a KeyCode name exactly; an unknown name throws.
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			break;
		case "tilt":
			// Only the sideways axis changes; y and z keep their current values.
			Input.acceleration = new Vector3(Number(w[1]), Input.acceleration.y, Input.acceleration.z);
			break;
		case "look":
			// Arguments are yaw, pitch, roll: "look 90 10 0" gives Euler(10, 90, 0).
			Cardboard.SDK.SetHeadPose(Quaternion.Euler(Number(w[2]), Number(w[1]), Number(w[3])));
			break;
		case "mode":
			ApplicationController.instance.gameMode = (ApplicationController.GameMode)Enum.Parse(typeof(ApplicationController.GameMode), w[1]);
			ApplicationController.instance.gameInput = (ApplicationController.GameInput)Enum.Parse(typeof(ApplicationController.GameInput), w[2]);
			break;
		case "online":
			// Only "yes" makes the network reachable; any other word cuts it.
			Application.internetReachability = w[1] == "yes" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "friend":
			Facebook.instance.addFriend("friend_" + w[1], w[1], int.Parse(w[2]));
			break;
		case "wait":
			// wait, show, prefs and unknown commands return before the final engine step.
			Engine.Run(Number(w[1]));
			return;
		case "show":
			Show(output);
			return;
		case "prefs":
			// Ordinal order keeps the listing stable; the int value, as text, is the default
			// passed for a key with no string.
			foreach (string key in PlayerPrefs.keys.OrderBy(k => k, StringComparer.Ordinal))
			{
				output.WriteLine(key + " = " + PlayerPrefs.GetString(key, PlayerPrefs.GetInt(key).ToString()));
			}
			return;
		case "load":
			Application.LoadLevel(w[1]);
			// A loaded scene gets this step and then the final one.
			Engine.Step();
			break;
		default:
			output.WriteLine("unknown command: " + w[0]);
			return;
		}
		// Every acting command ends with one engine step so its effects are there for the next
		// show.
		Engine.Step();
	}

	public static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Active())
		{
			TextMesh mesh = o.GetComponent<TextMesh>();
			GUIText gui = o.GetComponent<GUIText>();
			UnityEngine.UI.Text ui = o.GetComponent<UnityEngine.UI.Text>();
			// TextMesh is preferred to GUIText, then UI Text; objects with none of them are
			// skipped.
			string text = mesh != null ? mesh.text : gui != null ? gui.text : ui != null ? ui.text : null;
			// An object with no renderer counts as visible; one with a disabled renderer is left
			// out.
			if (text != null && (o.renderer == null || o.renderer.enabled))
			{
				output.WriteLine("  " + o.name + ": " + text);
			}
		}
		if (EtceteraAndroid.openAlert != null)
		{
			output.WriteLine("alert " + EtceteraAndroid.openAlert.title + ": [" + string.Join("] [", EtceteraAndroid.openAlert.buttons) + "]");
		}
		GameControl run = GameControl._instance;
		// Sky and music print only while a run's GameControl exists.
		if (run != null)
		{
			Texture sky = run.skyRenderer.sharedMaterial.mainTexture;
			output.WriteLine("sky " + (sky != null ? sky.name : "none") + ", music " + AudioGameManager._instance.bgMusic.clip.name);
		}
		if (EtceteraAndroid.lastWebViewUrl != null)
		{
			output.WriteLine("web view " + EtceteraAndroid.lastWebViewUrl);
		}
		// The index is clamped first in case the log got shorter, then advanced past each entry
		// printed.
		for (shownLog = Math.Min(shownLog, Engine.Log.Count); shownLog < Engine.Log.Count; shownLog++)
		{
			output.WriteLine("log " + Engine.Log[shownLog]);
		}
	}

	public static GameObject Find(string name)
	{
		// The first active object with exactly this name; inactive ones are never found, and a
		// miss throws before the command changes anything.
		GameObject o = Active().FirstOrDefault(a => a.name == name);
		if (o == null)
		{
			throw new ArgumentException("no active object " + name);
		}
		return o;
	}

	static System.Collections.Generic.List<GameObject> Active()
	{
		// Destroyed entries read as null and are skipped, as are objects inactive in the
		// hierarchy.
		return Engine.Objects.Where(o => o != null && o.activeInHierarchy).ToList();
	}

	static System.Collections.Generic.List<Gesture> Gestures(string name, params Type[] types)
	{
		// Subclasses of the given types match too; the result is a copied list.
		return Find(name).GetComponents<Gesture>().Where(g => types.Any(t => t.IsInstanceOfType(g))).ToList();
	}

	static void Each(string name, Type type, Gesture.GestureState state)
	{
		foreach (Gesture g in Gestures(name, type))
		{
			g.SetState(state);
		}
	}

	static float Number(string s)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
