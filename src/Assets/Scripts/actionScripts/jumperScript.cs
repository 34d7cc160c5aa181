/*
 * Launches the "MainBody" rigidbody along this object's up axis when any of four named colliders
 * enters the trigger. It plays the spring animation and, if sound effects are on, the audio. It
 * then resets the airborne state on the body's PlayerScript.
 */
using UnityEngine;

public class jumperScript : MonoBehaviour {

	// Use this for initialization
    public enum force {
		big,
		small
	}

	public force forcePower = force.big;
    PlayerScript driveScript;
    AudioSource audiofile;
    GameObject main;
   
    void Start () {
        audiofile = GetComponent<AudioSource>();
        main = GameObject.Find("MainBody");
        driveScript = main.transform.GetComponent<PlayerScript>();
        
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
    
	void OnTriggerEnter (Collider collider) {
        if (collider.gameObject.name == "FrontCollider" || collider.gameObject.name == "BackCollider" ||  collider.gameObject.name == "frame" || collider.gameObject.name == "max_Neck")
        {
        
        animation["SpringBoost"].speed = 4f;
        animation.Play("SpringBoost");
       
        // Both velocities are cleared first, so the launch is the same whatever the approach
        // speed.
        main.rigidbody.velocity = Vector3.zero;
        main.rigidbody.angularVelocity = Vector3.zero;
        Vector3 testArrow = transform.TransformDirection(Vector3.up);
        // VelocityChange ignores mass: the body leaves at 28 or 24 units per second.
        main.rigidbody.AddForce(testArrow*(forcePower == force.big?28:24),ForceMode.VelocityChange);
        if (GameData.soundFXState == 1)
        {
            audiofile.Play();
        }
        driveScript.breakAir();
        // Refills the air-control window to its maximum after each bounce.
        driveScript.airControlWindow = driveScript.airControlMaxWindow;
        
        
        }
    }
}
