// Stand-in for Unity's AudioSource, AudioClip and AudioListener (UnityEngine): silent; a source "plays" for its
// clip's length divided by its pitch, counted in Time.realtimeSinceStartup (audio ignores timeScale).
namespace UnityEngine {
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object {
		float m_Length;
		public int frequency = 44100;
		public int channels = 1;

		internal AudioClip() { }
		// A blank clip of the given length in seconds, for the host's placeholders.
		public AudioClip(string name, float length) { this.name = name; m_Length = length; }
		public float length { get { return m_Length; } }
		public int samples { get { return (int)(m_Length * frequency); } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		public float panLevel = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		// The current Play: when it starts and the clip it plays; one-shots only add an end time.
		bool playing;
		float startTime, pausedAt = -1f, oneShotEnd;
		AudioClip playingClip;

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Duration { get { return playingClip != null && pitch != 0f ? playingClip.length / Mathf.Abs(pitch) : float.PositiveInfinity; } }

		public bool isPlaying {
			get {
				if (Now < oneShotEnd) return true;
				if (!playing || pausedAt >= 0f) return false;
				if (!loop && Now >= startTime + Duration) playing = false;
				return playing;
			}
		}
		// Seconds into the clip.
		public float time {
			get {
				if (!playing || playingClip == null) return 0f;
				float t = ((pausedAt >= 0f ? pausedAt : Now) - startTime) * Mathf.Abs(pitch);
				if (t < 0f) return 0f;
				return loop && playingClip.length > 0f ? Mathf.Repeat(t, playingClip.length) : Mathf.Min(t, playingClip.length);
			}
			set { if (playing) startTime = (pausedAt >= 0f ? pausedAt : Now) - value / Mathf.Max(Mathf.Abs(pitch), 1e-6f); }
		}

		public void Play() { PlayDelayed(0f); }
		// The old form: the delay counted in samples at 44.1 kHz.
		public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
		// Starts the clip after delay seconds (it counts as playing meanwhile, as in Unity); a paused source resumes.
		public void PlayDelayed(float delay) {
			if (clip == null) { Debug.LogWarning("Audio source " + name + " has no clip to play"); return; }
			if (playing && pausedAt >= 0f && playingClip == clip) { startTime += Now - pausedAt; pausedAt = -1f; return; }
			playing = true;
			playingClip = clip;
			pausedAt = -1f;
			startTime = Now + Mathf.Max(0f, delay);
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null || pitch == 0f) return;
			oneShotEnd = Mathf.Max(oneShotEnd, Now + clip.length / Mathf.Abs(pitch));
		}
		public void Stop() { playing = false; pausedAt = -1f; oneShotEnd = 0f; }
		public void Pause() { if (playing && pausedAt < 0f) pausedAt = Now; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		// A temporary object that plays the clip and is destroyed when it ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}
}
