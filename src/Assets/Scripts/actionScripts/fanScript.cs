/*
 * Pushes the "MainBody" rigidbody along this object's up axis while any of four named colliders
 * stays inside the trigger.
 */
using UnityEngine;

public class fanScript : MonoBehaviour {

	// Use this for initialization
    public enum force {
		big,
		small
	}

	public force forcePower = force.big;
    PlayerScript driveScript;
    GameObject main;
    
    void Start () {
        main = GameObject.Find("MainBody");
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

	void OnTriggerStay (Collider collider) {
        if (collider.gameObject.name == "FrontCollider" || collider.gameObject.name == "BackCollider" ||  collider.gameObject.name == "frame" || collider.gameObject.name == "max_Neck")
        {
        Vector3 Boost = transform.TransformDirection(Vector3.up);
        float dist = (main.rigidbody.position.y - transform.position.y);
        // Clamping the distance to at least 2 caps the big force at 100/2 = 50; a body 5 units
        // above gets 20.
        if (dist < 2)
        {
            dist = 2;
        }
        
        // When the quaternion's z component is zero, the big force weakens with height; otherwise
        // it is a flat 25, and the small force is always 19.
        if (transform.rotation.z == 0)
        {    
            main.rigidbody.AddForce(Boost*(forcePower == force.big?100/dist:19),ForceMode.Force); 
           
        } else
        {  
            main.rigidbody.AddForce(Boost*(forcePower == force.big?25:19),ForceMode.Force);
            
            
        }
        }
    }
}
