/*
 * Shows a 3-2-1 countdown measured in real time, so it keeps running while timeScale is 0, then
 * clears the text and calls Unpause on the pause button.
 */
using UnityEngine;

public class PauseCounter : MonoBehaviour {

	public PauseButtonBehaviour pauseButton;
	
	public TextMesh number;
	public TextMesh numberShadow;
	
	bool count;
	float startTime, currentTime, delta;
	
	void Start () {
	
	}
	
	void Update () {
	if(count)
	{
			Counter();
	}
	}
	
	
	
	public void startCount()
	{
		
			startTime = Time.realtimeSinceStartup;
			count = true;
		
	}
	
	void Counter()
	{
			currentTime = Time.realtimeSinceStartup;
			delta = currentTime - startTime;
			
			// Each digit lasts 0.7 s. For example, delta 1.5 shows 1, and at 2.1 s or later the
			// count stops.
			if(delta < 0.7f)
			{
				number.text = "3";
				}
			else if(delta < 1.4f && delta >= 0.7f)
			{
				
				number.text = "2";
				}
			else if(delta < 2.1f && delta >= 1.4f)
			{
				
				number.text = "1";
				}
			else if(delta >= 2.1)
			{
				
				number.text = "";
				count = false;
				pauseButton.Unpause();
				
			}
		numberShadow.text = number.text;
	
	}
	
}
