using UnityEngine;

public class UnPauseDamIt : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Forces normal time every frame while active, overriding any pause or speed-up set
		// elsewhere, such as the 3x in TimeScaleTouch.
		Time.timeScale = 1f;
	}
}
