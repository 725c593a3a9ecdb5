using UnityEngine;

public class loadScene : MonoBehaviour
{
	public string loadSceneName;
	
	// Use this for initialization
	void Start ()
	{
		// The loading overlay is shown before the load call, which runs as soon as this object
		// starts.
		ApplicationController.instance.ShowLoading();
		Application.LoadLevel(loadSceneName);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
