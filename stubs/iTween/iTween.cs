// Stand-in for iTween: MoveTo, ScaleTo, ScaleFrom and PunchScale add an iTween component to the target
// that tweens over game time (scaled), after its delay, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, linear, spring, easeOutBounce, easeOutBack, punch }

	enum Kind { Move, Scale, Punch }

	Kind kind;
	Hashtable args;
	bool islocal, running;
	float time = 1, delay, elapsed;
	/// <summary>
	/// Tweens with no easetype ease linearly in this stub, while iTween's own default ease type is
	/// easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	// The target jumps to the given scale and tweens back to the one it has now.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.localScale;
		target.transform.localScale = With(now, args);
		Launch(target, Kind.Scale, args).to = now;
	}

	// The scale swings by amount and comes back to where it was.
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Punch, Hash("time", time)).to = amount;
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) t.islocal = (bool)args["islocal"];
		if (args.Contains("easetype")) t.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"]);
		t.to = With(kind == Kind.Move ? t.Position : target.transform.localScale, args);
		return t;
	}

	static Vector3 With(Vector3 v, Hashtable args)
	{
		if (args.Contains("position")) v = (Vector3)args["position"];
		if (args.Contains("scale")) v = (Vector3)args["scale"];
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position
	{
		get { return islocal ? transform.localPosition : transform.position; }
		set { if (islocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay) return;
			running = true;
			elapsed -= delay;
			// A new tween of the same kind replaces the ones already running on this object.
			foreach (iTween other in GetComponentsInChildren<iTween>(true))
				if (other != this && other.gameObject == gameObject && other.running && (other.kind == Kind.Move) == (kind == Kind.Move)) Destroy(other);
			from = kind == Kind.Move ? Position : transform.localScale;
			// Only onstart is sent here; keys such as oncomplete, which iTween sends when a tween
			// ends, are ignored by this stub.
			if (args.Contains("onstart")) SendMessage((string)args["onstart"], SendMessageOptions.DontRequireReceiver);
		}
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if (kind == Kind.Move) Position = Vector3.Lerp(from, to, Ease(p));
		else if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, to, Ease(p));
		else transform.localScale = from + to * (Mathf.Sin(p * Mathf.PI * 3) * (1 - p));
		if (p >= 1) Destroy(this);
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2 - p);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			case EaseType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(p - 1, 3) + 1.70158f * Mathf.Pow(p - 1, 2);
			case EaseType.easeOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			default: return p;
		}
	}
}
