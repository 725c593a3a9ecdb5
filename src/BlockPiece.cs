using UnityEngine;

public class BlockPiece : MonoBehaviour 
{
	/// <summary>
	/// Free-form theme tag; nothing in this class reads it.
	/// </summary>
	public string  theme;    // HOLYDAY, NATURE, ETC
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
