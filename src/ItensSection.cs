using UnityEngine;

/// <summary>
/// Only holds the itens array; it has no behaviour of its own.
/// </summary>
public class ItensSection : MonoBehaviour {
	
	public GameObject[] itens;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
