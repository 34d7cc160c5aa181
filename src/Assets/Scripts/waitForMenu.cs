/*
 * Waits 2.5 seconds after start, mutes this object's audio, then loads the Menu scene 0.2 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class waitForMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(goToMenu());
	}
	
	IEnumerator goToMenu(){
		yield return new WaitForSeconds(2.5f);
		GetComponent<AudioSource>().mute = true;
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("Menu");
	}
}
