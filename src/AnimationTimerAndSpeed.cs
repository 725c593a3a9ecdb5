/*
 * Holds the Animation's clip frozen at speed zero, then, once timeDelay seconds pass, jumps it to
 * startPoint (a normalized 0–1 position, random when randomStart is set) and plays it at
 * speedAnimation, a single time per component.
 */
using UnityEngine;

public class AnimationTimerAndSpeed : MonoBehaviour {
	public float timeDelay;
	private float currentTimeDelay;
	public float speedAnimation = 1;
	public float startPoint;
	public bool randomStart;
	private bool wasUsedBefore;
	// Use this for initialization
	void Start () {
		animation[animation.clip.name].speed = 0;
		if(randomStart)
		{
			startPoint = Random.Range(0f,1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		currentTimeDelay +=Time.deltaTime;
		if(!wasUsedBefore && currentTimeDelay>timeDelay)
		{
			animation[animation.clip.name].normalizedTime = startPoint;
			animation[animation.clip.name].speed = speedAnimation;
			wasUsedBefore = true;
		}
	}
}
