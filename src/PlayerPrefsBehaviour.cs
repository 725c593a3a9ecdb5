using UnityEngine;

public class PlayerPrefsBehaviour : MonoBehaviour 
{
	private float record;
	// Use this for initialization
	void Start () 
	{
		// Gives first runs a default character.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("char")))
		{
			PlayerPrefs.SetString("char", "CaveMan");	
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	

}
