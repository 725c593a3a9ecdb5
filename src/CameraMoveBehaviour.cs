using UnityEngine;

// The run camera rig: its camera's field of view eases to the base one widened by incFov.
public class CameraMoveBehaviour : MonoBehaviour {

	public float incFov;
	public float fovSpeed = 2;
	Camera cam;
	float baseFov;

	void Start () {
		cam = GetComponentInChildren<Camera>();
		baseFov = cam.fieldOfView;
	}

	void Update () {
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, baseFov + incFov, fovSpeed * Time.deltaTime);
	}
}
