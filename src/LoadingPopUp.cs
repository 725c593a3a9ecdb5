using UnityEngine;




public class LoadingPopUp : MonoBehaviour {



	// Use this for initialization

	void Start () {

	}

	

	// Update is called once per frame

	void Update () {

	

	}



	void OnEnable() {



	}



	/// <summary>
	/// Hides the overlay as soon as any new scene has finished loading.
	/// </summary>
	void OnLevelWasLoaded(int level) 

	{

		gameObject.SetActive(false);

	}



}
