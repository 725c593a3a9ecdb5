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

public class GazeInputModule : Behaviour
{
}
