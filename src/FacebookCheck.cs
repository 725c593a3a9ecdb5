using UnityEngine;
/// <summary>
/// We declare that our facebook controller is the last so then we can declare iniatalitation on each different stage
/// </summary>
public class FacebookCheck : MonoBehaviour {

	public GameObject facePrefab;

    /// <summary>
    /// We search for the controller, if it doesnt exist we create a new one
    /// </summary>
	void Awake()
	{

		// FindObjectOfType only finds active objects, so an inactive controller here leads to a
		// second one.
		FacebookController controller = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if (controller == null)
		{
			Instantiate(facePrefab);
		}
	}

}
