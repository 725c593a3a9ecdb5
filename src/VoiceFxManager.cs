/*
 * Plays a random voice clip for the character index held by a ChangeCharButton, but only when
 * audio is on. PlayDoubleButtonHack allows a new play only after half of timeForNextAudioClip has
 * passed since the last one. Update replays automatically once the full interval has run out.
 */
using UnityEngine;

public class VoiceFxManager : MonoBehaviour
{
	public ChangeCharButton whoIsTheActualChar;
	
	public AudioSource voices;
	float currentTimeForNextAudioClip;
	public float timeForNextAudioClip = 5;
	
	public AudioClip[]julioSoundFx;
	public AudioClip[]astolfoSoundFx;
	public AudioClip[]alipioSoundFx;
	public AudioClip[]lilicaSoundFx;
	public AudioClip[]joaoSoundFx;
	
	// Use this for initialization
	void Start ()
	{
		whoIsTheActualChar = (ChangeCharButton) FindObjectOfType(typeof(ChangeCharButton));
		timeToResetHack = timeForNextAudioClip / 2;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown starts at 0, so on the first frame after Start a clip plays at once.
		currentTimeForNextAudioClip -= Time.deltaTime;
		if(readyToPlayAgainHack && currentTimeForNextAudioClip < 0)
		{
			PlayDoubleButtonHack();
		}
		
		timeToResetHack -= Time.deltaTime;
		if(timeToResetHack < 0)
		{
			readyToPlayAgainHack = true;
		}
	}
	
	bool readyToPlayAgainHack = true;
	float timeToResetHack;
	public void PlayDoubleButtonHack()
	{
		if(readyToPlayAgainHack)
		{
			PlayVoiceFX();
			readyToPlayAgainHack = false;
			// With the default 5 seconds, any call within 2.5 s of a play is ignored.
			timeToResetHack = timeForNextAudioClip / 2;
		}
	}
	
	public void PlayVoiceFX()
	{
		
		if(ApplicationController.instance.GetAudioOn ())
		{
			// Indexes 0 to 4 pick a character's clip list. Any other value plays nothing, yet
			// still restarts the interval.
			switch(whoIsTheActualChar.atChar)
			{
			case 0:
				voices.PlayOneShot(julioSoundFx[Random.Range(0,julioSoundFx.Length)]);
				break;
			case 1:
				voices.PlayOneShot(astolfoSoundFx[Random.Range(0,astolfoSoundFx.Length)]);
				break;
			case 2:
				voices.PlayOneShot(alipioSoundFx[Random.Range(0,alipioSoundFx.Length)]);
				break;
			case 3:
				voices.PlayOneShot(lilicaSoundFx[Random.Range(0,lilicaSoundFx.Length)]);
				break;
			case 4:
				voices.PlayOneShot(joaoSoundFx[Random.Range(0,joaoSoundFx.Length)]);
				break;
				
			}
			currentTimeForNextAudioClip = timeForNextAudioClip;
		}
	}
	
}
