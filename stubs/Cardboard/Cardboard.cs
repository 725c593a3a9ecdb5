// Stand-in for the Google Cardboard SDK (Unity): Cardboard with its head pose, CardboardHead and
// GazeInputModule. There is no sensor: the host sets the head pose.
using UnityEngine;

public class Pose3D
{
	public Quaternion Orientation { get; internal set; }
	public Pose3D() { Orientation = Quaternion.identity; }
}

public class Cardboard : MonoBehaviour
{
	static Cardboard sdk;
	Quaternion sensor = Quaternion.identity, reference = Quaternion.identity;

	// The scene's Cardboard, or a new one on its own object when the scene has none.
	public static Cardboard SDK
	{
		get
		{
			if (sdk == null) sdk = FindObjectOfType(typeof(Cardboard)) as Cardboard;
			if (sdk == null) sdk = new GameObject("Cardboard").AddComponent<Cardboard>();
			return sdk;
		}
	}

	public Pose3D HeadPose { get; private set; }

	public Cardboard() { HeadPose = new Pose3D(); }

	void Awake()
	{
		if (sdk == null) sdk = this;
	}

	// Host-side: the orientation the phone's sensors report.
	public void SetHeadPose(Quaternion orientation)
	{
		sensor = orientation;
		HeadPose.Orientation = Quaternion.Inverse(reference) * sensor;
	}

	// The current orientation becomes the reference, so the head pose reads as identity.
	public void Recenter()
	{
		reference = sensor;
		HeadPose.Orientation = Quaternion.identity;
	}
}

public class CardboardHead : MonoBehaviour
{
	public bool trackRotation = true;

	void Update()
	{
		if (trackRotation) transform.localRotation = Cardboard.SDK.HeadPose.Orientation;
	}
}

// The gaze pointer's input module: while enabled, each frame the ray from the head finds the nearest collider; the object
// the gaze leaves gets the message OnPointerExit and the one it enters OnPointerEnter (the event system's pointer events,
// which the scene's event triggers answer). Host-side: gazed, the object under the gaze.
public class GazeInputModule : MonoBehaviour
{
	public GameObject gazed;

	void Update()
	{
		Transform head = ((CardboardHead)FindObjectOfType(typeof(CardboardHead))).transform;
		GameObject hit = null;
		float nearest = float.MaxValue;
		foreach (Collider c in FindObjectsOfType(typeof(Collider)))
		{
			float d = Along(c.bounds, head.position, head.forward);
			if (c.enabled && d < nearest)
			{
				nearest = d;
				hit = c.gameObject;
			}
		}
		if (hit == gazed) return;
		if (gazed != null) gazed.SendMessage("OnPointerExit", SendMessageOptions.DontRequireReceiver);
		gazed = hit;
		if (hit != null) hit.SendMessage("OnPointerEnter", SendMessageOptions.DontRequireReceiver);
	}

	// How far along the ray it enters the box (slab test), or float.MaxValue when it misses.
	static float Along(Bounds b, Vector3 o, Vector3 d)
	{
		float[] lo = { b.min.x - o.x, b.min.y - o.y, b.min.z - o.z }, hi = { b.max.x - o.x, b.max.y - o.y, b.max.z - o.z }, dir = { d.x, d.y, d.z };
		float near = 0, far = float.MaxValue;
		for (int i = 0; i < 3; i++)
		{
			if (dir[i] == 0)
			{
				if (lo[i] > 0 || hi[i] < 0) return float.MaxValue;
				continue;
			}
			near = System.Math.Max(near, System.Math.Min(lo[i] / dir[i], hi[i] / dir[i]));
			far = System.Math.Min(far, System.Math.Max(lo[i] / dir[i], hi[i] / dir[i]));
		}
		return near <= far ? near : float.MaxValue;
	}
}
