/*
 * Builds a scrollable leaderboard by adding one row per PutFriend call. Each row is instantiated
 * from a prefab, filled in through its UserRecordFrame, and stacked below the earlier rows. The
 * item count and scroll offset are then pushed to the shared swipe component.
 */
using UnityEngine;

using TouchScript.Examples.CameraControl;





public class LearderBoardBehaviour : MonoBehaviour {


	public SwipeScriptItens swipeItens;

	public GameObject friendPrefab;

	int numberOfFriends;

	bool sessionValid;

	public float firstInterval=6f;

	public float patternInterval=8f;

	public float itemSize= 8f;

	public int offsetFriends=3;

	/// <summary>
	/// The row count starts at zero, so the first row sits at y = 0.
	/// </summary>
	void Awake()

	{

		numberOfFriends = 0;

	}

	


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PutFriend(string nome,Texture photo,int record,bool itsMe)

	{


		Debug.Log("Put friend "+nome+" "+record);

		GameObject instance = Instantiate(friendPrefab) as GameObject;
		instance.transform.parent = transform;
		instance.GetComponent<UserRecordFrame>().SetName(nome);
		instance.GetComponent<UserRecordFrame>().SetPhoto(photo);
		instance.GetComponent<UserRecordFrame>().SetRecord(record);
		
		if(itsMe){

				instance.GetComponent<UserRecordFrame>().SetMe();

		}

		// Rows stack downward: with itemSize 8 the third row (count 2) sits at y = -16.
		instance.transform.localPosition = new Vector3(0,numberOfFriends*-itemSize,0);

		

		numberOfFriends++;

		swipeItens.qtdeItens = numberOfFriends;



		// The offset only grows once the list passes offsetFriends. With the defaults 6, 8 and 3,
		// the fourth friend gives -6 and the fifth gives -(6 + 8*1) = -14.
		if(numberOfFriends>offsetFriends)

		{	
		
		swipeItens.SetOffset((-((firstInterval)+((patternInterval)*(numberOfFriends-offsetFriends-1)))),false);
		}
		else
		{
			swipeItens.offsetItens = 0f;
		}

	}



}
