// Stand-in for UnityEngine.UI (Text, Image, Button with onClick) and UnityEngine.EventSystems (the input modules): values only.
// Host-side: Button.onClick.Invoke() plays a click.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action a) { listeners.Add(a); }
			public void RemoveListener(Action a) { listeners.Remove(a); }
			public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class StandaloneInputModule : Behaviour { }

	public class TouchInputModule : Behaviour { }
}
