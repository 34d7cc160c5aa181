/*
 * Plays a finish celebration when an object named max_Neck enters this trigger: a fireworks sound,
 * two 100-particle bursts and cheering.
 */
using UnityEngine;

public class endLine : MonoBehaviour {
	 public AudioSource audiofile ;
	public ParticleEmitter end1;
     public ParticleEmitter end2;
	
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter (Collider collision){
		if (collision.gameObject.name=="max_Neck"){
			AudioClip sound = Resources.Load("FX/endFireworks", typeof(AudioClip)) as AudioClip;
			// PlayOneShot lets the cheering below overlap this clip.
			audio.PlayOneShot(sound, 0.5F);
			end1.Emit(100);
			end2.Emit(100);
			AudioClip sound2 = Resources.Load("FX/Cheering", typeof(AudioClip)) as AudioClip;
			audio.PlayOneShot(sound2, 0.3F);
		}
	}
	
}
