/*
 * Plays the motoRoar clip from Resources once, at volume 0.2, on this object's AudioSource.
 */
using UnityEngine;

public class playRoar : MonoBehaviour {

	void playRoarSound(){
		AudioClip aClip = Resources.Load("FX/motoRoar",typeof(AudioClip)) as AudioClip;
		audio.volume=0.2f;
		audio.PlayOneShot(aClip);
	}	
}
