/*
 * Plays the background music and all sound effects, and exposes the last component that woke
 * through the static _instance. Awake applies the saved music and effect mute settings from
 * ApplicationController. Start begins the music and finds the "Player" object. From it come the
 * CharacterBalance of the selected character and enemy, which the voice methods pick random clips
 * from, so those methods rely on Start having run. Power-up pickups swap the background clip, and
 * PlayDefaultMusic restores defaultMusic, which ChangeBGM replaces with the current theme's track.
 */
using UnityEngine;

public class AudioGameManager : MonoBehaviour {
	public float minPitch=0.8f;
	public float maxPitch=1.1f;
	
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened manager.
	/// </summary>
	public static AudioGameManager _instance;
	
	private AudioSource audioS;
	
	public AudioClip coinCollect;
	
	public AudioSource bgMusic;
	public AudioClip[] bgmMusics;
	public AudioClip defaultMusic;
	public AudioClip speedupMusic;
	public AudioClip magnetMusic;
	
	public AudioClip yes;
	public AudioClip no;
	
	public PlayerBehaviour player;
	private CharacterBalance currentChar;
	private CharacterBalance currentEnemy;
	
	public AudioSource hit;
	public AudioSource dinoRoar;
	public AudioSource dinoSteps;
	public AudioSource specialCoinCollect;
	public AudioSource powerUpCollect;
	public AudioSource magnetCollect;
	public AudioSource pterodactylSoundFX;
	public AudioSource speedSoundFX;

	public AudioSource voice;
	public AudioSource switchTrack;
	public AudioSource jump;
	public AudioSource crawl;
	public AudioSource running;
	
	public AudioSource jackpotFx;
	public AudioSource jackpotSpinning;
	public AudioSource thunder;
	
	private Animator bgmAnimator;
	private float dinoStepsVolume;
	
	void Awake()
	{
		_instance = this;
		audioS = GetComponent<AudioSource>();
		pitchGoingUp = true;
		if(!ApplicationController.instance.GetMusicOn())
		{
			MuteMusic();
		}

		bgMusic.clip = defaultMusic;
		
		if(!ApplicationController.instance.GetAudioOn())
		{
			MuteFX();
		}
		bgmAnimator = GetComponent<Animator>();
		// The dino step volume as set up in the scene, restored by PlayDinoClose each time it is
		// called.
		dinoStepsVolume = dinoSteps.volume;
	}
	
	// Use this for initialization
	void Start () {
		bgMusic.audio.Play();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBehaviour>();
		currentChar = player.selectedCharacter.GetComponent<CharacterBalance>();
		currentEnemy = player.selectedEnemy.GetComponent<CharacterBalance>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CrossFadeBGM()
	{
		bgmAnimator.SetTrigger("out");
	}
	
	public void ChangeBGM()
	{
		bgMusic.Stop();
		
		// The current theme's enum value indexes bgmMusics, so the array order must match the
		// theme order.
		bgMusic.clip = bgmMusics[(int)GameControl._instance.currentTheme];
		// Also replaces defaultMusic so that PlayDefaultMusic returns to the theme track after a
		// power-up.
		defaultMusic = bgmMusics[(int)GameControl._instance.currentTheme];
		
		bgMusic.Play();
	}
	
	public void PlayVoice(AudioClip ac)
	{
		// A new voice line is dropped while another is playing, unlike the PlayOneShot calls
		// below, which can overlap.
		if(!voice.isPlaying)
		{
			voice.clip = ac;
			voice.Play();
		}
	}
	
	public void PlayStartShout()
	{
		if(currentChar.startRunAwaySound.Length != 0)
		{
			voice.PlayOneShot(currentChar.startRunAwaySound[Random.Range(0,currentChar.startRunAwaySound.Length)]);
		}
	}
	
	public void PlayRunAwaySound()
	{		
		if(currentChar.startRunAwaySound.Length != 0)
		{
			// Draws from the same startRunAwaySound list as PlayStartShout.
			voice.PlayOneShot(currentChar.startRunAwaySound[Random.Range(0,currentChar.startRunAwaySound.Length)]);
		}
	}
	
	public void PlayCatcherSound()
	{
		if(currentEnemy.startCatcherSound.Length != 0)
		{
			voice.PlayOneShot(currentEnemy.startCatcherSound[Random.Range(0,currentEnemy.startCatcherSound.Length)]);
		}
	}	
	
	public void PlayEndShout()
	{
		PlayEndGenericSound();
	}
	
	public void PlayEndGotchaSound()
	{
		if(currentEnemy.endGotchaSound.Length != 0)
		{
			voice.PlayOneShot(currentEnemy.endGotchaSound[Random.Range(0,currentEnemy.endGotchaSound.Length)]);
		}
	}
	
	public void PlayEndGenericSound()
	{
		voice.PlayOneShot(currentChar.endGenericSound[Random.Range(0,currentChar.endGenericSound.Length)]);
	}
	
	public void PlayJump()
	{
		// Skipped while the sound is still playing, so rapid calls don't restart it; each play
		// gets a random pitch between minPitch and maxPitch.
		if(!jump.audio.isPlaying)
		{
			jump.audio.pitch = Random.Range(minPitch,maxPitch);
			jump.audio.Play();
		}
	}
	
	public void PlayCrawl()
	{
		if(!crawl.audio.isPlaying)
		{
			// Crawling and running loops are kept exclusive: starting one stops the other.
			running.audio.Stop();
			crawl.audio.Play();
		}
	}
	
	public void PlayRunning()
	{
		if(!running.audio.isPlaying)
		{
			crawl.audio.Stop();
			running.audio.Play();
		}
	}
	
	public void PlaySwitchTrack()
	{
		if(!switchTrack.audio.isPlaying)
		{
			switchTrack.audio.pitch = Random.Range(minPitch,maxPitch);
			switchTrack.audio.Play();
		}
	}
	
	public void PlayDinoClose()
	{
		dinoSteps.audio.volume = dinoStepsVolume;
		if(!dinoSteps.audio.isPlaying)
		{
			// Shifted 0.2 lower than the usual range, so with the defaults the pitch falls between
			// 0.6 and 0.9.
			dinoSteps.audio.pitch = Random.Range(minPitch - 0.2f,maxPitch - 0.2f);
			dinoSteps.audio.Play();
		}
	}
	
	public void PlayCoinCollect()
	{
		audioS.audio.Play();
	}
	
	private float coinLastPitch=1f;
	/// <summary>
	/// Chain state for PlayDoubleCoinCollect, cleared by ResetPitch.
	/// </summary>
	private bool pitchGoingUp=true;
	
	public void PlayDoubleCoinCollect()
	{
		
		if(pitchGoingUp)
		{
			// Each call multiplies the pitch by 1.05946: 1, then 1.059, then 1.122. After 24 calls
			// it reaches about 3.9999, and the 25th gives about 4.24, which stops the climb. The
			// pitch then stays there until ResetPitch.
			coinLastPitch *= Mathf.Pow(1.05946f,1);
			if(coinLastPitch > 4f)
			{
				pitchGoingUp = false;
			}
		}
		
		audioS.pitch = coinLastPitch;
		audioS.audio.PlayOneShot(coinCollect);
	}
	
	public void ResetPitch()
	{
		audioS.pitch = 1f;	
		coinLastPitch = 1;
		pitchGoingUp = true;
	}
	
	public void PlaySpecialCoinCollect()
	{
		specialCoinCollect.audio.PlayOneShot(specialCoinCollect.audio.clip);
	}
	
	public void PlayPowerUpCollect()
	{
		powerUpCollect.audio.pitch = Random.Range(minPitch,maxPitch);
		powerUpCollect.audio.PlayOneShot(powerUpCollect.audio.clip);
	}
	
	public void PlayMagnetCollect()
	{
		PlayPowerUpCollect();
		// The music only switches when another clip is on, so repeated pickups don't restart the
		// magnet track.
		if(bgMusic.clip != magnetMusic)
		{
			bgMusic.clip = magnetMusic;
			bgMusic.Play();
		}
	}
	
	public void PlaySpeedCollect()
	{
		PlayPowerUpCollect();
		speedSoundFX.audio.Play();
		if(bgMusic.clip != speedupMusic)
		{
			bgMusic.clip = speedupMusic;
			bgMusic.Play();
		}
	}
	
	public void PlayDefaultMusic()
	{
		bgMusic.clip = defaultMusic;
		bgMusic.Play();
	}
	
	public void PlayPterodactyl()
	{
		PlayPowerUpCollect();
		pterodactylSoundFX.audio.PlayOneShot(pterodactylSoundFX.audio.clip);
	}
	
	public void PlayHit()
	{
		hit.audio.pitch = Random.Range(minPitch,maxPitch);
		hit.audio.PlayOneShot(hit.audio.clip);
	}
	
	/// <summary>
	/// Music is muted separately from effects; MuteFX leaves bgMusic alone.
	/// </summary>
	public void MuteMusic()
	{
		bgMusic.audio.mute = true;
	}
	
	public void UnMuteMusic()
	{
		bgMusic.audio.mute = false;
	}
	
	/// <summary>
	/// Mutes every effect source this component holds, including the coin source on this object.
	/// </summary>
	public void MuteFX()
	{
		audioS.mute = true;
		hit.mute = true;
		dinoRoar.mute = true;
		dinoSteps.mute = true;
		specialCoinCollect.mute = true;
		powerUpCollect.mute = true;
		voice.mute = true;
		jump.mute = true;
		crawl.mute = true;
		switchTrack.mute = true;
		magnetCollect.mute = true;
		pterodactylSoundFX.mute = true;
		speedSoundFX.mute = true;
		switchTrack.mute = true;
		jackpotFx.mute = true;
		jackpotSpinning.mute = true;
		thunder.mute = true;
		running.mute = true;
	}
	
	public void UnmuteFX()
	{
		audioS.mute = false;
		hit.mute = false;
		dinoRoar.mute = false;
		dinoSteps.mute = false;
		specialCoinCollect.mute = false;
		powerUpCollect.mute = false;
		voice.mute = false;
		jump.mute = false;
		crawl.mute = false;
		switchTrack.mute = false;
		magnetCollect.mute = false;
		pterodactylSoundFX.mute = false;
		speedSoundFX.mute = false;
		switchTrack.mute = false;
		jackpotFx.mute = false;
		jackpotSpinning.mute = false;
		thunder.mute = false;
		running.mute = false;
	}
}
