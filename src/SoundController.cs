/*
 * Music and effects use separate sources: InGamePlay swaps in the music clip and plays it, while
 * effects play as one-shots that leave their source's clip alone.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioSource music;
	public AudioSource effects;
	public AudioClip inGameMusic;
	public AudioClip dinoBite;
	public AudioClip gameOver;

	public void InGamePlay () {
		music.clip = inGameMusic;
		music.Play ();
	}

	public void StopMusicPlay () {
		music.Stop ();
	}

	public void dinoBiteSoundPlay () {
		effects.PlayOneShot (dinoBite);
	}

	public void GameOverSound () {
		effects.PlayOneShot (gameOver);
	}
}
