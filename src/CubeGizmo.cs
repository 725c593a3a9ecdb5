using UnityEngine;

/// <summary>
/// OnDrawGizmos runs in the editor, even when the object is not selected.
/// </summary>
public class CubeGizmo : MonoBehaviour {
	public Color cor;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDrawGizmos(){
	}
}
