/*
 * Plays a shuffled list of clips through one audio source. It times each clip itself and moves to
 * the next clip once that clip's length has elapsed, then loops or stops at the end. The music
 * preference is applied every frame through the source's volume. PlayFromIndex restarts the
 * sequence at a chosen clip.
 */
using UnityEngine;
using System;

public class PlaylistScript : MonoBehaviour
{
	public AudioSource controlledAudioSource;

	public AudioClip[] audioClips;

	public bool loop = true;

	float timer;
	float currentAudioClipLength;
	int iterator;
	bool playlistEnded = false;

	float volume;

	void Start ()
	{
		// Shuffles in place by swapping one random pair per clip; a pair with equal indices leaves
		// the order unchanged.
		for (int i = 0;i < audioClips.Length;i++) {
			int id1 = UnityEngine.Random.Range (0, audioClips.Length);
			int id2 = UnityEngine.Random.Range (0, audioClips.Length);
			AudioClip tmp = audioClips [id1];
			audioClips [id1] = audioClips [id2];
			audioClips [id2] = tmp;

		}
		if (audioClips.Length > 0)
			PlayCurrentClip ();
		// The starting volume is kept so Update can restore it after music is switched back on.
		volume = controlledAudioSource.volume;
	}

	void Update ()
	{
		if (audioClips.Length > 0 && !playlistEnded) {
			timer += Time.deltaTime;
			if (timer > currentAudioClipLength) {

				// With three clips and looping on, finishing index 2 wraps to 0. With looping off,
				// the source stops and Update stops advancing until PlayFromIndex clears
				// playlistEnded.
				if (iterator + 1 == audioClips.Length) {
					if (loop) {
						iterator = 0;
					} else {
						controlledAudioSource.Stop ();
						playlistEnded = true;
						return;
					}
				} else {
					iterator++;
				}

				PlayCurrentClip ();
			}
		}
		if (PreferencesManager.PlayerDefinition.music) {
			controlledAudioSource.volume = volume;
		} else {
			controlledAudioSource.volume = 0;
		}
	}

	void PlayCurrentClip ()
	{
		controlledAudioSource.Stop ();
		controlledAudioSource.clip = audioClips [iterator];
		currentAudioClipLength = audioClips [iterator].length;
		timer = 0;
		// While music is off the clip is timed but not played.
		if (!PreferencesManager.PlayerDefinition.music) {
			return;
		}
		controlledAudioSource.Play ();
	}

	void PlayFromIndex (int index)
	{
		if (index >= 0 && index < audioClips.Length) {
			iterator = index;
			PlayCurrentClip ();
			playlistEnded = false;
		} else {
			Debug.Log ("Index " + index + " is out of the audio clip range.");
		}
	}
}
