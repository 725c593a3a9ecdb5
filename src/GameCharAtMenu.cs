/*
 * Drives one character card in the selection menu. The card shows a locked or unlocked visual
 * based on the character's lock state and price, or a defocused visual when it is not centered.
 * Every frame it eases its local position and scale toward the pos and size targets that
 * GameCharactersSelect assigns.
 */
using UnityEngine;

public class GameCharAtMenu : MonoBehaviour
{
	public ApplicationController.Characters character;
	[HideInInspector]
	public bool locked;
	[HideInInspector]
	private int price;
	
	public TextMesh priceMesh;
	public GameObject lockedObj;
	public GameObject unlockedObj;
	public GameObject defocus;
	[HideInInspector]
	public int posAtList ;
	[HideInInspector]
	public Vector3 pos;
	[HideInInspector]
	public Vector3 size ;

	public AudioClip[] menuVoiceFX;

	void Awake () {
		Status();
		pos = new Vector3();
		size = new Vector3();
	}

	// Use this for initialization
	void Start () {
	
	}

	private void Status(){
		// A card shows as locked only when the character is locked and has a nonzero price, so a
		// free character always shows unlocked.
		if (ApplicationController.instance.IsCharacterLocked(character) && ApplicationController.instance.GetCharPrice(character) != 0) {
			locked = true;
			lockedObj.SetActive (true);
			unlockedObj.SetActive (false);
		} else {
			locked = false;
			lockedObj.SetActive(false);
			unlockedObj.SetActive(true);
		}
	}

	public void Defocus(){
		defocus.SetActive (true);
		lockedObj.SetActive (false);
		unlockedObj.SetActive (false);
	}
	public void Focus(){
		defocus.SetActive (false);
		Status ();
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame closes 40% of the remaining gap (1.2 units becomes 0.72, then 0.43) and stops
		// once within 0.01.
		if (Vector3.Distance(this.gameObject.transform.localPosition, pos)>0.01f)
			gameObject.transform.localPosition = Vector3.Lerp (gameObject.transform.localPosition ,pos , 0.4f);
		if (Vector3.Distance(this.gameObject.transform.localScale, size)>0.01f)
			gameObject.transform.localScale = Vector3.Lerp (gameObject.transform.localScale ,size , 0.4f);
	}
}
