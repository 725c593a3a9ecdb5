/*
 * Switches on groups of HUD objects. ActivateHud shows the in-play displays and the score
 * multiplier. ActivateSaveMeHud picks the save-me screen for the cardboard or the normal view,
 * based on GameControl flags.
 */
using UnityEngine;

public class HudCameraController : MonoBehaviour {
	
	public GameObject powerHud;
	public GameObject coinsHud;
	public GameObject pointsHud;
	public GameObject pauseHud;
	
	public GameObject saveMeHud;
	public GameObject timesupHud;
	public GameObject insaneEnd;
	
	public GameObject saveMeHudCardboard;
	public GameObject timesupHudCardboard;
	
	public GameObject multiplierText;
	public GameObject multiplierTextShadow;
	
	private GameControl gameControl;
	
	// Use this for initialization
	void Awake () {
		gameControl = FindObjectOfType(typeof(GameControl)) as GameControl;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ActivateHud() {
		pauseHud.SetActive(true);
		coinsHud.SetActive(true);
		pointsHud.SetActive(true);
		powerHud.SetActive(true);
		multiplierText.SetActive(true);
		
		// GetInt returns 0 for a missing key, so an unset multiplier is stored as 1 before it is
		// shown as x1.
		if(PlayerPrefs.GetInt("Multiplicador") == 0)
			PlayerPrefs.SetInt("Multiplicador", 1);
		
		multiplierText.GetComponent<TextMesh>().text = "x"+PlayerPrefs.GetInt("Multiplicador");
		multiplierTextShadow.GetComponent<TextMesh>().text = multiplierText.GetComponent<TextMesh>().text;
	}
	
	public void ActivateSaveMeHud() {
		
		// The cardboard view shows the time's-up panel for any downhill run. The normal view shows
		// it only for a downhill run with timesup set, and shows insaneEnd otherwise.
		if( gameControl.useVirtualReality ){
			saveMeHudCardboard.SetActive(true);
			if( gameControl.isDownHillMode ){
				timesupHudCardboard.SetActive(true);
			}
		}
		else {
			saveMeHud.SetActive(true);
			if( gameControl.isDownHillMode && gameControl.timesup ){
				timesupHud.SetActive(true);
			}
			else {
				insaneEnd.SetActive(true);
			}
		}
		
	}
	
}
