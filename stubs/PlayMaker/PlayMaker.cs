// Stand-in for PlayMaker: PlayMakerFSM and HutongGames.PlayMaker.Fsm, a state machine whose states and
// transitions the scene builder gives (in Unity they are scene data), with bool variables.
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

public class PlayMakerFSM : MonoBehaviour
{
	public Fsm Fsm { get; private set; }
	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	public PlayMakerFSM() { Fsm = new Fsm(); }

	public void SendEvent(string eventName) { Fsm.Event(eventName); }

	void Start() { Fsm.Start(); }

	void Update() { Fsm.Update(); }
}

namespace HutongGames.PlayMaker
{
	public class FsmBool
	{
		public string Name;
		public bool Value;
	}

	public class FsmVariables
	{
		readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();

		// Host-side (scene data): declares a bool variable.
		public FsmBool AddFsmBool(string name, bool value)
		{
			return bools[name] = new FsmBool { Name = name, Value = value };
		}

		public FsmBool GetFsmBool(string name)
		{
			FsmBool b;
			bools.TryGetValue(name, out b);
			return b;
		}
	}

	public class Fsm
	{
		class State
		{
			public Action onEnter, onUpdate;
			public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
		}

		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
		string active, previous;
		bool started, stopped;

		// Host-side (scene data): the graph.
		public string startState;
		public FsmVariables Variables { get; private set; }

		public Fsm() { Variables = new FsmVariables(); }

		public void AddState(string name, Action onEnter = null, Action onUpdate = null)
		{
			states[name] = new State { onEnter = onEnter, onUpdate = onUpdate };
			if (startState == null) startState = name;
		}

		public void AddTransition(string from, string evt, string to) { states[from].transitions[evt] = to; }

		public void AddGlobalTransition(string evt, string to) { globalTransitions[evt] = to; }

		public string ActiveStateName { get { return active ?? string.Empty; } }

		public void Start()
		{
			stopped = false;
			if (started || startState == null) return;
			started = true;
			Enter(startState);
		}

		public void Stop() { stopped = true; }

		// Follows the event's transition from the active state, else a global one, else does nothing.
		public void Event(string eventName)
		{
			if (stopped || active == null) return;
			string to;
			if (states[active].transitions.TryGetValue(eventName, out to) || globalTransitions.TryGetValue(eventName, out to)) Enter(to);
		}

		public void GotoPreviousState()
		{
			if (previous != null) Enter(previous);
		}

		internal void Update()
		{
			if (!stopped && active != null && states[active].onUpdate != null) states[active].onUpdate();
		}

		// The state is active before its onEnter runs, so an event sent from onEnter leaves it.
		void Enter(string name)
		{
			State s = states[name];
			previous = active;
			active = name;
			if (s.onEnter != null) s.onEnter();
		}
	}
}
