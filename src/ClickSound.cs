/*
 * Plays the clip once on this object's AudioSource each time Click is called.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour {
	
	public AudioClip clip;
	
	public void Click () {
		audio.PlayOneShot (clip);
	}
}
