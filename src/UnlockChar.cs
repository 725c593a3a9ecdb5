using UnityEngine;

public class UnlockChar : MonoBehaviour {

	public GameObject girlBt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Checked every frame so the button hides as soon as the form is signed. Nothing here
		// shows it again.
		if(ApplicationController.instance.SignedForm()==true)
		{
			girlBt.SetActive(false);
		}
	}

}
