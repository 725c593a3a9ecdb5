using UnityEngine;

// One power-up in the run's HUD: its bar and seconds run down while it lasts.
public class PowerUpHud : MonoBehaviour {

	public Transform bar;
	public TextMesh timeText;
	[HideInInspector]
	public float seconds;
	[HideInInspector]
	public float timeLeft;

	void Update () {
		timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
		bar.localScale = new Vector3(timeLeft / seconds, 1, 1);
		timeText.text = timeLeft.ToString("0");
	}
}
