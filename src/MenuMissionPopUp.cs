using UnityEngine;




public class MenuMissionPopUp : MonoBehaviour {



	// Use this for initialization

	void Start () {



			

	}

	

	// Update is called once per frame

	void Update () {

	

	}



	/// <summary>
	/// Runs each time the popup opens. It only switches buttons to checkmarks and never back, so
	/// buttons must start visible.
	/// </summary>
	void OnEnable() {

		//por causa de update de app

		if (ApplicationController.instance.CompletedMissionFacebook ()) {

			btFace.SetActive(false);

			faceChecked.SetActive(true);

		}

		



		if (ApplicationController.instance.CompletedMissionForm ()) {

		

			btForm.SetActive(false);

			formChecked.SetActive(true);

		}





		if (ApplicationController.instance.CompletedMissionCoins ()) {

			

			btPlay.SetActive(false);

			playChecked.SetActive(true);

		}

	}


	

	public GameObject btFace;

	public GameObject btForm;

	public GameObject btPlay;



	public GameObject faceChecked;

	public GameObject formChecked;

	public GameObject playChecked;



}
