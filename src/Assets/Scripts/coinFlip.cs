/*
 * Starts each coin's animation at a different time offset so that neighbouring coins spin out of
 * step.
 */
using UnityEngine;

public class coinFlip : MonoBehaviour {

MeshRenderer thisRenderer;

static float waveFlip=0;

void Awake() {
       
		gameObject.GetComponent<Animation>()["New CoinAnimation"].speed = 0.7f;
        gameObject.GetComponent<Animation>()["New CoinAnimation"].time=waveFlip;

			// The offset is static and shared by every coin; it grows 0.2 per coin and goes back
			// to 0 on reaching 1.0.
			waveFlip += 0.2f;
		
		if(waveFlip>=1.0f)
		waveFlip = 0.0f;
		
		
	gameObject.GetComponent<Animation>().Play();
  
}


}
