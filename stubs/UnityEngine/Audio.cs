// Stand-in for UnityEngine's audio: AudioSource keeps what it plays (no sound), AudioClip, AudioLowPassFilter.
// Host-side: AudioSource.lastPlayed (the last clip played, by Play or PlayOneShot) and AudioSource.oneShots (PlayOneShot calls).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name = "", float length = 1) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool mute, loop;
		public AudioClip lastPlayed;
		public int oneShots;
		bool playing;
		float end;

		// Playing from Play until Stop, or until the clip's length has passed (unscaled time, by pitch) unless it loops.
		public bool isPlaying { get { return playing && (loop || Time.realtimeSinceStartup < end); } }

		public void Play()
		{
			playing = clip != null;
			lastPlayed = clip;
			if (playing) end = Time.realtimeSinceStartup + clip.length / System.Math.Max(System.Math.Abs(pitch), 0.01f);
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; oneShots++; }
	}

	public class AudioLowPassFilter : Behaviour { }
}
