using UnityEngine;

// One-shot UI sounds on a source kept across scenes, silent while the audio setting is off.
public class AudioManager {

	static AudioSource source;

	public static void PlaySFX(AudioClip clip){
		PlaySFX(clip, true);
	}

	// overlap false cuts the sound this source is playing instead of layering over it.
	public static void PlaySFX(AudioClip clip, bool overlap){
		if(!ApplicationController.instance.GetAudioOn())
			return;
		if(source == null)
		{
			GameObject go = new GameObject("AudioManager");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		if(overlap)
		{
			source.PlayOneShot(clip);
		}
		else
		{
			source.clip = clip;
			source.Play();
		}
	}
}
