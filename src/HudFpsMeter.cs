using UnityEngine;

public class HudFpsMeter : MonoBehaviour
{
	public GUIText maxFps;
	public GUIText medianFpsText;

	public GUIText minFps;
	private float fpsTotal = 0;
	private float tempFps;
	private float highestFps = 0;
	private int fpsIntCounter = 1;
	/// <summary>
	/// Starts high so the first reading always becomes the minimum.
	/// </summary>
	private float lowestFps = 1000f;
	public float fps;
	public float updateInterval = 0.5f;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	// Use this for initialization
	void Start()
	{
		// Needs a GUIText on the same object, otherwise the meter disables itself.
		if (!guiText)
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.unscaledDeltaTime;
		// Per-frame fps in real time, so a pause (timeScale 0) still counts its frames.
		accum += 1 / Time.unscaledDeltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			fps = accum / frames;

			string format = System.String.Format("{0:F2} FPS", fps);
			guiText.text = format;

			if (highestFps <= fps)
			{
				highestFps = fps;
				maxFps.text = "Max:" + highestFps;
			}
			if (lowestFps >= fps)
			{
				lowestFps = fps;
				minFps.text = "Min:" + lowestFps;
			}
			if (fpsTotal == 0)
			{
				fpsTotal = fps;
			}
			else
				fpsTotal += fps;
			
			
			medianFpsText.text = "Med:" + fpsTotal / fpsIntCounter;
			fpsIntCounter++;
			// Below 10 fps is red, below 30 yellow, otherwise green.
			if (fps < 10)
			{
				guiText.material.color = Color.red;
			}
			else if (fps < 30)
			{
				guiText.material.color = Color.yellow;
			}
			else
			{
				guiText.material.color = Color.green;
			}
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
