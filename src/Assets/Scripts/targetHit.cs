/*
 * Makes this object a one-shot target: when an object named frame or max_Neck enters its trigger,
 * it tells the level loader, emits stars, shrinks to zero scale and plays its sound if effects are
 * on.
 */
using UnityEngine;

public class targetHit : MonoBehaviour {

	private levelLoad levelKeeper;
	private AudioSource audiofile;
	private ParticleEmitter stars;
	
	// Use this for initialization
	void Start () {
		stars = transform.FindChild("stars").GetComponent<ParticleEmitter>();
		levelKeeper = GameObject.Find("LevelLoader").GetComponent<levelLoad>();
		audiofile = GetComponent<AudioSource>();
	}
	
	private int hitTimerOn = 0;
	private float hitTimer = 1.0f;
	
	// Update is called once per frame
	void Update () {
		if(hitTimerOn == 1){
			hitTimer -= Time.deltaTime;
			if(hitTimer < 0)
			hitTimerOn = 0;
		}
	}
	
	void OnTriggerEnter(Collider collision) {
	  if (collision.gameObject.name == "frame" || collision.gameObject.name == "max_Neck"){
		// The flag stays set until Update counts hitTimer below zero.
		if(hitTimerOn == 0){
			hitTimerOn = 1;
			collider.enabled = false;
			levelKeeper.hitTarget(gameObject);
			stars.Emit(500);
			transform.localScale = new Vector3(0,0,0);
			if(GameData.soundFXState == 1){
				audiofile.Play();
			}
		}
	  }
	}
}
