/*
 * Freezes the rigidbody of any collider entering this trigger by making it kinematic and putting
 * it to sleep.
 */
using UnityEngine;

public class levelNet : MonoBehaviour {

	void OnTriggerEnter(Collider collision) {
	
	   if (collision.rigidbody)
 	   {
          collision.rigidbody.isKinematic = true;
 	 	  collision.rigidbody.Sleep();
 	   }
	
	}

}
