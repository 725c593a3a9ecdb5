// Stand-in for TouchScript (old API): TouchManager, the gesture components and their StateChanged event.
// Nothing reads real touches; the host drives a gesture with SetState and sets its positions and vectors.
using System;
using UnityEngine;
using TouchScript.Events;

namespace TouchScript
{
	public class TouchManager : MonoBehaviour
	{
		public float LiveDPI = 72;
		public float EditorDPI = 72;
	}
}

namespace TouchScript.Events
{
	public class GestureStateChangeEventArgs : EventArgs
	{
		public Gestures.Gesture.GestureState State { get; private set; }
		public Gestures.Gesture.GestureState PreviousState { get; private set; }

		public GestureStateChangeEventArgs(Gestures.Gesture.GestureState state, Gestures.Gesture.GestureState previousState)
		{
			State = state;
			PreviousState = previousState;
		}
	}
}

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
		public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

		public event EventHandler<GestureStateChangeEventArgs> StateChanged;
		public GestureState State { get; private set; }
		// Host-set: where the touch is on the screen, in pixels.
		public Vector2 ScreenPosition { get; set; }

		// Host-side: the gesture moves to state s and tells its listeners.
		public void SetState(GestureState s)
		{
			GestureState previous = State;
			State = s;
			if (StateChanged != null) StateChanged(this, new GestureStateChangeEventArgs(s, previous));
		}
	}

	public class TapGesture : Gesture
	{
		// Host-set: what the tap's ray hit.
		public RaycastHit hit;
		public bool hasHit;

		public bool GetTargetHitResult(out RaycastHit result)
		{
			result = hit;
			return hasHit;
		}
	}

	public class PressGesture : Gesture { }
	public class ReleaseGesture : Gesture { }
	public class LongPressGesture : Gesture { }

	public class FlickGesture : Gesture
	{
		public Vector2 ScreenFlickVector { get; set; }
	}

	public class PanGesture : Gesture
	{
		public Vector3 WorldDeltaPosition { get; set; }
		public Plane WorldTransformPlane { get; set; }
	}
}

namespace TouchScript.Gestures.Simple
{
	public class SimpleTapGesture : Gesture { }
}
