/*
 * ApplyDamage lowers health and alerts the terrorist; at zero or below it puts its dead body at
 * its own position and rotation, shows it, hides itself and reports the kill to GameManager. Once
 * alerted, Update hits the player every hitInterval seconds of scaled time, so with the default
 * interval 1.1 s gives one hit and carries 0.1 s toward the next.
 */
using UnityEngine;

public class TerroristAI : MonoBehaviour {
	public float health = 100;
	// Inactive in the scene until this terrorist dies; holds TerroristDead and its AudioSource.
	public GameObject deadBody;
	public float hitInterval = 1;
	public float hitDamage = 10;
	bool alerted;
	float sinceHit;

	public void setAlert () {
		alerted = true;
	}

	public bool getAlert () {
		return alerted;
	}

	public void ApplyDamage (float dmg, Vector3 dir, string part) {
		health -= dmg;
		setAlert ();
		if (health <= 0) {
			deadBody.transform.position = transform.position;
			deadBody.transform.rotation = transform.rotation;
			deadBody.SetActive (true);
			gameObject.SetActive (false);
			GameManager.instance.terroristKilled ();
		}
	}

	void Update () {
		if (!alerted) return;
		sinceHit += Time.deltaTime;
		if (sinceHit >= hitInterval) {
			sinceHit -= hitInterval;
			GameManager.instance.playerHit (hitDamage);
		}
	}
}
