/*
 * Plays one random death clip on start, then destroys this object after deadTime seconds.
 */
using UnityEngine;

public class TerroristDead : MonoBehaviour {

	private AudioSource Audios;
	public AudioClip[] DeadSounds;
	public float deadTime =3;

	// Use this for initialization
	void Start () {
		Audios		= GetComponent<AudioSource>();
		// Integer Random.Range excludes the upper bound, so the index stays in range.
		Audios.PlayOneShot(DeadSounds[Random.Range(0,DeadSounds.Length)]);
		Destroy (gameObject, deadTime);
	
	}
}
