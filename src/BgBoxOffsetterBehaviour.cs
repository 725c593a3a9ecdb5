/*
 * Shifts this object left along its local x axis by xOffset for each character of the reference
 * text beyond the first. The shift is applied once in Start, and every frame when realtime is set.
 */
using UnityEngine;


public class BgBoxOffsetterBehaviour : MonoBehaviour 
{
	public bool realtime		= false;
	public TextMesh referenceText;
	private Vector3 tempPosition;
	private Vector3 originalPosition;
	public float xOffset = 2.0f;

	
	
	
	
	
	
	//-------------------------
	// UNITY METHODS
	//-------------------------	
	#region UNITY METHODS
	private void Start() 
	{
		tempPosition = gameObject.transform.localPosition;
		originalPosition = gameObject.transform.localPosition;
		
		tempPosition.x -= (referenceText.text.Length - 1) * xOffset;
		
		gameObject.transform.localPosition = tempPosition;
	}
	
	private void Update() 
	{
		if ( realtime ) 
		{
			// Measured from the position saved in Start, so repeated frames don't stack the shift.
			// With xOffset 2, a five-character text gives originalPosition.x minus 8, and an empty
			// text moves the box right by 2.
			tempPosition.x = originalPosition.x -  (referenceText.text.Length - 1) * xOffset;
			gameObject.transform.localPosition = tempPosition;
		}
	}
	
	
	
	
	//-------------------------
	#endregion
	

}
