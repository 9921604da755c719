/*
 * Destroys its game object once playbackStarted is true and its audio has stopped playing.
 */
using UnityEngine;

public class DestroyAfterPlayback : MonoBehaviour {
	
	public AudioSource cachedAudio;
	public bool playbackStarted = false;
	
	void Awake(){
		cachedAudio = GetComponent<AudioSource>();
	}
	
	void Update(){
		if(!audio.isPlaying && playbackStarted){
			Destroy(gameObject);
		}
	}
}
