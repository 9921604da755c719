using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the sound effects by clip name from Resources on the object's own AudioSource, and keeps
/// the music and effects volumes the settings panel stores.
/// </summary>
public static class AudioManager
{
	public static float sfxVolume = PlayerPrefs.GetFloat("SfxVolume", 1.0f);

	static float storedMusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.75f);

	/// <summary>
	/// Setting it also changes the music that is playing.
	/// </summary>
	public static float musicVolume
	{
		get { return storedMusicVolume; }
		set
		{
			storedMusicVolume = value;
			ApplyMusicVolume();
		}
	}

	/// <summary>
	/// The music on the main camera plays at the stored music volume.
	/// </summary>
	public static void ApplyMusicVolume()
	{
		Camera camera = Camera.main;
		if (camera != null && camera.audio != null)
			camera.audio.volume = storedMusicVolume;
	}

	public static void PlaySFX(string name, GameObject go)
	{
		PlaySFX(name, go, 1f, 1f, 0f, false);
	}

	/// <summary>
	/// The object's AudioSource is added when missing and plays one clip at a time, so a new clip
	/// cuts the last one.
	/// </summary>
	public static void PlaySFX(string name, GameObject go, float volume, float pitch, float delay, bool loop)
	{
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null)
			source = go.AddComponent<AudioSource>();

		AudioClip clip = Resources.Load(name) as AudioClip;
		if (clip == null)
			return;

		source.clip = clip;
		source.volume = volume * sfxVolume;
		source.pitch = pitch;
		source.loop = loop;
		source.PlayDelayed(delay);
	}

	/// <summary>
	/// Plays on a new object at the point, which DestroyAfterPlayback removes when the clip ends.
	/// </summary>
	public static void PlaySFXAtPoint(string name, Vector3 point, float volume, float pitch, float delay)
	{
		GameObject go = new GameObject("SFX " + name);
		go.transform.position = point;
		// The source comes first, so DestroyAfterPlayback finds it on Awake.
		go.AddComponent<AudioSource>();
		DestroyAfterPlayback destroyAfterPlayback = go.AddComponent<DestroyAfterPlayback>();

		PlaySFX(name, go, volume, pitch, delay, false);
		destroyAfterPlayback.playbackStarted = true;
	}

	public static bool IsAudioPlaying(GameObject go)
	{
		AudioSource source = go.GetComponent<AudioSource>();
		return source != null && source.isPlaying;
	}

	/// <summary>
	/// The music plays on the main camera, beside the listener; the fade runs on the camera's
	/// script in real time, so a stopped game clock does not hold it.
	/// </summary>
	public static void FadeOutMusic(float seconds)
	{
		Camera camera = Camera.main;
		if (camera == null || camera.audio == null || !camera.audio.isPlaying)
			return;

		MonoBehaviour script = camera.GetComponent<MonoBehaviour>();
		if (script != null)
			script.StartCoroutine(FadeOut(camera.audio, seconds));
	}

	static IEnumerator FadeOut(AudioSource music, float seconds)
	{
		float startVolume = music.volume;
		float startTime = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup - startTime < seconds)
		{
			music.volume = Mathf.Lerp(startVolume, 0f, (Time.realtimeSinceStartup - startTime) / seconds);
			yield return null;
		}

		music.Stop();
		music.volume = startVolume;
	}
}
