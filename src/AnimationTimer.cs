/*
 * Freezes the Animation's clip at speed zero, then Update raises its speed once currentTimeDelay
 * passes timeDelayFirstAnimation. When playSecondAnimation is set, a clip that has stopped is
 * replaced by secondAnimation, rewound and frozen, and sped up after timeDelaySecondAnimation.
 * ReStart puts firstAnimation back, frozen, with the timer cleared.
 */
using UnityEngine;

[RequireComponent (typeof (Animation))]
public class AnimationTimer : MonoBehaviour {

	public AnimationClip firstAnimation;
	public float timeDelayFirstAnimation;
	public float speedFirstAnimation = 1;
	private float currentTimeDelay;

	public bool playSecondAnimation;
	public AnimationClip secondAnimation;
	public float timeDelaySecondAnimation;
	public float speedSecondAnimation = 1;
	private bool secondAnimationPlaying;
	// Use this for initialization
	void Start () {
		// Speed zero holds the clip on its first frame until Update raises the speed after the
		// delay.
		animation[animation.clip.name].speed = 0;
	}

	public void ReStart()
	{
		animation.Stop();
		animation.clip = firstAnimation;
		animation.Rewind();
		secondAnimationPlaying = false;
		animation[animation.clip.name].speed = 0;
		currentTimeDelay = 0;
		animation.Play();
	}
	
	// Update is called once per frame
	void Update () {
		currentTimeDelay +=Time.deltaTime;
		if(currentTimeDelay>timeDelayFirstAnimation && !secondAnimationPlaying)
		{
			animation[animation.clip.name].speed = speedFirstAnimation;

			if(playSecondAnimation)
				secondAnimationPlaying = true;
		}

		// This runs only after the current clip has stopped; the timer restarts here so
		// timeDelaySecondAnimation counts from the swap.
		if(!animation.isPlaying && secondAnimationPlaying)
		{
			animation.Rewind();
			currentTimeDelay = 0;
			animation.clip = secondAnimation;
			animation[secondAnimation.name].speed = 0;
			animation.Play();
		}

		if(currentTimeDelay>timeDelaySecondAnimation && secondAnimationPlaying)
		{
			animation[secondAnimation.name].speed = speedSecondAnimation;
			secondAnimationPlaying = false;
		}

		if(!secondAnimationPlaying && animation[animation.clip.name].speed == 0 && animation.clip == secondAnimation)
		{
			ReStart();
		}
	}
}
