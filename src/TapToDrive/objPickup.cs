/*
 * Handles a coin pickup: when an object named max_Neck enters, it hides the coin and disables the
 * collider so it cannot fire again. It then reports to the level loader and plays stars and sound.
 */
using UnityEngine;

public class objPickup : MonoBehaviour {

	levelLoad levelKeeper;
	AudioSource audiofile;
	ParticleEmitter stars;
	Transform coin;
	
	// Use this for initialization
	void Start () {
		stars = transform.parent.FindChild("stars").GetComponent<ParticleEmitter>();
		levelKeeper = GameObject.Find("LevelLoader").GetComponent<levelLoad>();
		coin = transform.GetChild(0);
		audiofile = GetComponent<AudioSource>();
		
	}
	
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.name == "max_Neck"){
			coin.localScale = new Vector3(0,0,0);  
			collider.enabled = false;
			levelKeeper.gotCoin(collider);
			levelKeeper.coinsToOpen.Add(collider);
			stars.Emit(50);
			if(GameData.soundFXState==1) audiofile.Play();
		} 
	}	
}
