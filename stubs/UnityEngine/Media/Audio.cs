// Stand-in for Unity's AudioSource, AudioClip and AudioListener (UnityEngine): silent; a source "plays" for its
// clip's length divided by its pitch, counted in Time.realtimeSinceStartup (audio ignores timeScale).
namespace UnityEngine {
	public class AudioClip : Object {
		float m_Length;

		// A blank clip of the given length in seconds, for the host's placeholders.
		public AudioClip(string name, float length) { this.name = name; m_Length = length; }
		public float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		// The current Play: when it starts and the clip it plays.
		bool playing;
		float startTime;
		AudioClip playingClip;

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Duration { get { return playingClip != null && pitch != 0f ? playingClip.length / Mathf.Abs(pitch) : float.PositiveInfinity; } }

		public bool isPlaying {
			get {
				if (!playing) return false;
				if (!loop && Now >= startTime + Duration) playing = false;
				return playing;
			}
		}

		public void Play() { PlayDelayed(0f); }
		// Starts the clip after delay seconds (it counts as playing meanwhile, as in Unity).
		public void PlayDelayed(float delay) {
			if (clip == null) { Debug.LogWarning("Audio source " + name + " has no clip to play"); return; }
			playing = true;
			playingClip = clip;
			startTime = Now + Mathf.Max(0f, delay);
		}
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour { }
}
