/*
 * Each frame while the network is reachable, every listed object is activated; nothing here
 * deactivates them.
 */
using UnityEngine;




public class LolipopGift : MonoBehaviour {



	public GameObject[] hideGameobjects;



	void Update()

	{

		if (Application.internetReachability != NetworkReachability.NotReachable) {

			for(int i=0; i<hideGameobjects.Length; i++)

			{	
				hideGameobjects[i].SetActive(true);

			}



				}

	}


	

}
