/*
 * Plays a SoundDB clip from the main camera when a collision's relative speed exceeds minValue.
 */
using UnityEngine;

public class HitSound : MonoBehaviour {
	
	private float minValue = 5;
	
	private SoundDB soundDB;

	// Use this for initialization
	void Start () {
		soundDB = (SoundDB) GameObject.FindGameObjectWithTag ("MainCamera").GetComponent (typeof (SoundDB));
	}
	
	void OnCollisionEnter (Collision col) {
		if (col.relativeVelocity.magnitude > minValue)
			audio.PlayOneShot (soundDB.GetSound ());
	}
}
