/*
 * Each frame, writes the seconds since the level loaded, to two decimals, into the attached
 * GUIText. It disables itself if there is none.
 */
using UnityEngine;

public class HUDTime : MonoBehaviour
{
	public float updateInterval = 0.5F;
		
	void Start ()
	{
		if( !guiText )
		{
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
	}
	
	void Update ()
	{
		string timeText = string.Format("Time: {0:F2}", Time.timeSinceLevelLoad);
		guiText.text = timeText;
	}
}
