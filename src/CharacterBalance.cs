using UnityEngine;

public class CharacterBalance : MonoBehaviour {

	public ApplicationController.Characters character;
	public float speed;

	//Voices
	public AudioClip[] startRunAwaySound;
	public AudioClip[] startCatcherSound;
	public AudioClip[] endGotchaSound;
	public AudioClip[] endGenericSound;
	public AudioClip[] powerUpSound;

	//Skates: the one chosen in the menu (ApplicationController.GetSkate) and the one shown in flight
	public GameObject[] skates;
	public GameObject skatePowerUp;

	public Renderer[] head;

	void Start () {
		SetSkateNormal();
	}

	public void SetSkatePowerUp(){
		foreach(GameObject s in skates)
			s.SetActive(false);
		skatePowerUp.SetActive(true);
	}

	public void SetSkateNormal(){
		for(int i = 0; i < skates.Length; i++)
			skates[i].SetActive(i == ApplicationController.instance.GetSkate());
		skatePowerUp.SetActive(false);
	}

	// In VR the camera sits in the head, so the head is not drawn.
	public void SetHeadless(){
		foreach(Renderer r in head)
			r.enabled = false;
	}

	public void PowerupSFX(){
		if(powerUpSound.Length != 0)
			AudioGameManager._instance.voice.PlayOneShot(powerUpSound[Random.Range(0, powerUpSound.Length)]);
	}
}
