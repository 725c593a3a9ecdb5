using UnityEngine;

public class PlantoLookAt : MonoBehaviour {

	private Vector3 lookPos;
	
	// Use this for initialization
	void Start () {
		// A fixed world point, read again every frame.
		lookPos = new Vector3(0,10,-2);
		// The parent is always reset to unit scale.
		gameObject.transform.parent.transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(lookPos);
	}
}
