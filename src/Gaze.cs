/*
 * Keeps a static reference to the most recently awakened instance and can hide its object right
 * away.
 */
using UnityEngine;

public class Gaze : MonoBehaviour
{
	public static Gaze instance;
	public UnityEngine.UI.Image circle;
	public bool desactiveOnStart;
	
	void Awake()
	{
		instance = this;	
		if(desactiveOnStart)
		{
			gameObject.SetActive(false);
		}
	}
}
