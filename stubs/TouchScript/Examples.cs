// Stand-in for the TouchScript examples the game kept: Cubes (turned by SideButton) and the CameraControl namespace.
using UnityEngine;

public class Cubes : MonoBehaviour
{
	public float angle = 90;

	public void Rotate(Vector3 axis)
	{
		transform.Rotate(axis, angle, Space.World);
	}
}

namespace TouchScript.Examples.CameraControl
{
	internal class Placeholder { }
}
