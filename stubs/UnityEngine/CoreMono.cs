// Stand-in for UnityEngine's MonoBehaviour, Coroutine, YieldInstruction and WaitForSeconds: messages found by
// reflection, coroutines and Invoke resumed by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		// Runs to the next yield; a nested IEnumerator runs at once as a sub-coroutine.
		internal void Advance()
		{
			while (!done)
			{
				if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Engine.Exception(x); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				wait = e.Current;
				frame = Engine.frame;
				if (wait is IEnumerator) { stack.Push((IEnumerator)wait); continue; }
				if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
				return;
			}
		}
		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return Engine.frame > frame;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		// The method of that name with at most one parameter, of any access, declared here or in a base class.
		internal static MethodInfo Method(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}

		// Calls the message if this script has it (an exception is logged, as Unity does); a coroutine method is started.
		internal bool Call(string name, object value = null)
		{
			MethodInfo m = Method(GetType(), name);
			if (m == null) return false;
			object result = Run(m, value);
			if (result is IEnumerator) StartCoroutine((IEnumerator)result);
			return true;
		}
		object Run(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type t = ps[0].ParameterType;
				AnimationEvent ev = value as AnimationEvent;
				// A parameter of an Object type gets null here; Unity passes the event's
				// objectReferenceParameter, which this AnimationEvent lacks.
				if (ev != null && t != typeof(AnimationEvent))
					value = t == typeof(string) ? ev.stringParameter : t == typeof(int) ? ev.intParameter : t == typeof(float) ? (object)ev.floatParameter : null;
				if (value == null && t.IsValueType) value = Activator.CreateInstance(t);
				args = new[] { value };
			}
			try { return m.Invoke(this, args); }
			catch (Exception x) { Engine.Exception(x is TargetInvocationException ? x.InnerException : x); }
			return null;
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Method(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)Run(m, value), methodName);
		}
		Coroutine Begin(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, name = name };
			if (routine == null) return c;
			c.stack.Push(routine);
			Engine.routines.Add(c);
			c.Advance();
			return c;
		}
		/// <summary>
		/// Only the string overload exists here; Unity can also stop a coroutine given its
		/// IEnumerator or its Coroutine.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == this && c.name == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, time = Time.time + time }); }

		public static void print(object message) { Debug.Log(message); }
	}
}
