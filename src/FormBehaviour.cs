using UnityEngine;

/// <summary>
/// Has no logic; any effect comes only from its presence on an object.
/// </summary>
public class FormBehaviour : MonoBehaviour
{


	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
