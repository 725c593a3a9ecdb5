/*
 * Drives a collectable that stays still until a trigger tagged ActiveLive touches it. It then
 * replays its animation and slides along z each frame until the game ends. ActivateCollectable
 * puts it back to the position and speed captured in Awake, so it can be reused.
 */
using UnityEngine;




public class LiveObject : CollectableBehaviour {



	bool anim;





	public float speed;



	[HideInInspector]

	public Vector3 originalPos;

	GameControl gameControl;

	float origspeed;





	void Awake()

	{

		origspeed = speed;



		originalPos = transform.localPosition;

		if (Application.loadedLevelName.Contains ("Level")) {

			return;



		}




	}

	

	public override void Init(){

		anim = false;

		gameControl = GameControl._instance;



	}



	/// <summary>
	/// Init must have run before anim turns on, since gameControl is only set there.
	/// </summary>
	void Update()

	{

		if ((anim) && (!gameControl.gameEnded)) {



			transform.Translate(0,0,-(Time.deltaTime*speed));

			// In downhill mode with the detector on, the extra 2x step reverses the net motion.
			// With speed 5 and dt 0.1, the object moves -0.5 then +1.0, a net +0.5.
			if(gameControl.isDownHillMode && gameControl.downhillDetectorOn)
			{
				transform.Translate(0,0,2*(Time.deltaTime*speed));
			}

		}



	}



	void Animate()

	{

		gameObject.animation.Rewind();

		gameObject.animation.Play();

		anim = true;

	}



	void OnTriggerEnter(Collider other) {

		if (other.gameObject.CompareTag ("ActiveLive")) {

			Animate();
		}

	}



	public override void ActivateCollectable(){

		speed = origspeed;

		anim = false;



		transform.localPosition = originalPos;

		gameObject.animation.Stop ();

	}

	

}
