/*
 * Runs a rotating carousel of character cards. Each card holds a slot index, GoLeft and GoRight
 * shift every index with wraparound, and UpdatePositions turns slots into focus state and target
 * placement. The slot-0 card becomes charFocused, whose voice clips play on each move and when an
 * idle timer expires.
 */
using UnityEngine;

public class GameCharactersSelect : MonoBehaviour
{
	public GameCharAtMenu[] chars;
	public GameCharAtMenu charFocused;
	public int pos;
	public TextMesh starsCount;
	public TextMesh specialCount;
	public TextMesh record;
	public AudioSource voices;
	public AudioClip startUpSoundFx;
	public float timeForNextAudioClip = 5;
	private float currentTimeForNextAudioClip = 5;


	void Awake () {
		record.text = ApplicationController.instance.GetRecord().ToString();
		starsCount.text = ApplicationController.instance.GetTotalStars().ToString ();
		specialCount.text = ApplicationController.instance.GetSpecialCoinCount ().ToString ();
		pos = 0;
		StartList ();
		UpdatePositions ();
		if (ApplicationController.instance.GetAudioOn ()) {
			voices.PlayOneShot (startUpSoundFx);
		}
	}

	// Use this for initialization
	void Start () {
		currentTimeForNextAudioClip = 5;
	}

	private void StartList() {
		for (int i = 0; i < chars.Length; i++) {
			chars[i].posAtList = i;
			chars[i].Defocus ();
			// pos is 0 at this point, so only the first card starts focused.
			if(i==pos)chars[i].Focus();
		}
		UpdatePositions ();
	}

	public void GoLeft() {
		foreach (GameCharAtMenu ch in chars) {
			ch.posAtList--;
			// With 4 cards, slot 0 wraps to 3, moving the centered card to the left side.
			if(ch.posAtList<0)ch.posAtList=chars.Length-1;
		}
		UpdatePositions ();
		PlayVoiceFxMain ();
	}

	public void GoRight() {
		foreach (GameCharAtMenu ch in chars) {
			ch.posAtList++;
			if(ch.posAtList>=chars.Length)ch.posAtList=0;
		}
		UpdatePositions ();
		PlayVoiceFxMain ();
	}

	private void UpdatePositions() {
		foreach (GameCharAtMenu ch in chars) {
			if(ch.posAtList==0){
				ch.Focus ();
				ch.pos.Set (0,0,0);
				ch.size.Set (1,1,1);
				charFocused = ch;
			} else if(ch.posAtList==1){
				ch.Defocus ();
				ch.pos.Set (1.2f,0,2);
				ch.size.Set (0.8f,0.8f,1);
			} else if(ch.posAtList == chars.Length-1){
				ch.Defocus ();
				ch.pos.Set (-1.2f,0,2);
				ch.size.Set (0.8f,0.8f,1);
			} else {
				ch.Defocus ();
				ch.pos.Set (0,0,2);
				ch.size.Set (0.4f,0.4f,0.4f);
			}
			
		}
	}

	void Update () {
		// Runs every frame, so Focus and Defocus are reapplied continuously.
		UpdatePositions ();
		currentTimeForNextAudioClip -= Time.deltaTime;
		if(currentTimeForNextAudioClip<0){
			PlayVoiceFxMain ();
		}
	}

	public void PlayVoiceFxMain() {
		voices.Stop ();
		if (ApplicationController.instance.GetAudioOn ()) {
			// Integer Random.Range excludes its upper bound, so the index stays in range.
			// charFocused must already be set by UpdatePositions.
			voices.PlayOneShot(charFocused.menuVoiceFX[Random.Range(0,charFocused.menuVoiceFX.Length)]);
		}
		currentTimeForNextAudioClip = timeForNextAudioClip;
	}
}
