// Stand-in for UnityEngine's legacy Animation (clips played on game time, their events sent as messages),
// AnimationClip, AnimationEvent, AnimationState and Animator (keeps its parameters; no controller runs).
// Host-side: the scene builder gives a clip its length, events and wrapMode, then Animation.AddClip(clip, name)
// and Animation.clip; queries Animation.IsPlaying(name), Animator.IsTriggerSet(name), Animator.GetLayerWeight(i).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// PingPong, and Clamp (Unity's alias of Once), are absent from this stub's WrapMode.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName, stringParameter;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationEvent[] events = new AnimationEvent[0];
		public AnimationClip(string name = "", float length = 1) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1;
		internal bool playing;
		internal float t, from;
		public float time { get { return t; } set { t = from = value; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		bool autoPlayed;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip, name = newName }; }
		// The default clip is always one of the animation's clips.
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name) && clip != null && clip.name == name) AddClip(clip, name);
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states.Values)
				if (o != s && o.playing) Halt(o);
			s.playing = true;
			return true;
		}
		public void Stop()
		{
			foreach (AnimationState s in states.Values) Halt(s);
		}
		public void Rewind()
		{
			foreach (AnimationState s in states.Values) s.time = 0;
		}
		static void Halt(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		// Advances the playing clips by dt (game time) and sends the events passed, once each per play.
		internal void Tick(float dt)
		{
			if (!autoPlayed && playAutomatically && clip != null) Play();
			autoPlayed = true;
			foreach (AnimationState s in states.Values.Where(x => x.playing).ToList())
			{
				float end = s.t + dt * s.speed;
				bool over = end >= s.length;
				foreach (AnimationEvent e in s.clip.events.OrderBy(x => x.time))
				{
					if (!s.playing || e.time < s.from || e.time >= end && !(over && e.time <= s.length)) continue;
					if (!gameObject.Send(e.functionName, e))
						Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
				}
				if (!s.playing) continue;
				s.time = end;
				if (!over) continue;
				// Default and Once both stop the clip at its end here; in Unity a clip's Default
				// defers to the Animation's own wrapMode, which this stub lacks.
				if (s.clip.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? end % s.length : 0;
				else if (s.clip.wrapMode != WrapMode.ClampForever) Halt(s);
				else s.from = float.PositiveInfinity;
			}
		}
		internal override void Cloned()
		{
			states = states.ToDictionary(p => p.Key, p => new AnimationState { clip = p.Value.clip, name = p.Key, speed = p.Value.speed });
			autoPlayed = false;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Dictionary<int, float> weights = new Dictionary<int, float>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public bool IsTriggerSet(string name) { return GetBool(name); }
		public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { float w; return weights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1 : 0; }
		internal override void Cloned()
		{
			parameters = new Dictionary<string, object>(parameters);
			weights = new Dictionary<int, float>(weights);
		}
	}
}
