using UnityEngine;

/// <summary>
/// Holds two text fields and has no behaviour of its own.
/// </summary>
public class DebugBlocks : MonoBehaviour {

	public TextMesh activeBlocks;
	public TextMesh lastBlockGui;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
