/*
 * Plays the crash sound when an object named MainBody collides.
 */
using UnityEngine;

public class obstacleCrash : MonoBehaviour {
	public AudioSource crash;
	
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.name == "MainBody"){
			crash.Play();
		}
	}

}
