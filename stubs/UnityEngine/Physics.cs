// Stand-in for UnityEngine's physics: colliders with axis-aligned bounds from their transform, Rigidbody keeping
// what it is given (no simulation), and the trigger/collision messages of overlapping pairs, after LateUpdate.
// Host-side: Rigidbody.forces (every force given, in order) and Rigidbody.IsSleeping().
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.Body(); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public List<Vector3> forces = new List<Vector3>();
		bool sleeping;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The force is only recorded and the mode is ignored, so velocity and position never
			// change, unlike Unity, which moves the body.
			forces.Add(force);
			sleeping = false;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		/// <summary>
		/// A body sleeps only after Sleep is called, while Unity also puts a body to sleep when it
		/// comes to rest.
		/// </summary>
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size(Vector3 scale) { return Vector3.zero; }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is ignored: the box keeps the collider's scaled size along the world
				// axes, while Unity's bounds enclose the rotated shape, and the pairs in Step
				// touch when these boxes overlap, not when the real shapes do.
				return new Bounds(transform.TransformPoint(Center), Size(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))));
			}
		}
		internal Rigidbody Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody r = t.GetComponent<Rigidbody>();
				if (r != null) return r;
			}
			return null;
		}

		// The overlapping pairs of the last step, and whether each is a trigger pair.
		internal static Dictionary<KeyValuePair<Collider, Collider>, bool> pairs = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
		internal static void Step()
		{
			List<Collider> all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToList();
			Bounds[] b = all.Select(c => c.bounds).ToArray();
			Rigidbody[] r = all.Select(c => c.Body()).ToArray();
			Dictionary<KeyValuePair<Collider, Collider>, bool> now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++)
			{
				if (r[i] == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					if (j == i || r[j] == r[i] || r[j] != null && j < i) continue;
					bool trigger = all[i].isTrigger || all[j].isTrigger;
					if (!trigger && r[i].isKinematic && (r[j] == null || r[j].isKinematic)) continue;
					if (!b[i].Intersects(b[j])) continue;
					now[i < j ? Pair(all[i], all[j]) : Pair(all[j], all[i])] = trigger;
				}
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in now)
				Send(p.Key, p.Value, pairs.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in pairs)
				if (!now.ContainsKey(p.Key)) Send(p.Key, p.Value, "Exit");
			pairs = now;
		}
		static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b) { return new KeyValuePair<Collider, Collider>(a, b); }
		static void Send(KeyValuePair<Collider, Collider> p, bool trigger, string phase)
		{
			Deliver(p.Key, p.Value, trigger, phase);
			Deliver(p.Value, p.Key, trigger, phase);
		}
		// To the collider's object, and to its Rigidbody's object when that is a parent.
		static void Deliver(Collider self, Collider other, bool trigger, string phase)
		{
			if (!self) return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.Send(message, arg);
			Rigidbody body = self.Body();
			if (body != null && body.gameObject != self.gameObject) body.gameObject.Send(message, arg);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s) { return Vector3.Scale(size, s); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s) { return Vector3.one * (2 * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z))); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size(Vector3 s)
		{
			float[] a = { s.x, s.y, s.z };
			float d = 2 * radius * a.Where((v, i) => i != direction).Max();
			float[] r = { d, d, d };
			r[direction] = Math.Max(height * a[direction], d);
			return new Vector3(r[0], r[1], r[2]);
		}
	}
}
