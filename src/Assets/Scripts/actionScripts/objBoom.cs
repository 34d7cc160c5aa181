/*
 * When the object named "1Bike" collides, every FixedJoint and HingeJoint on it is destroyed, so
 * its parts come apart, and the game slows down.
 */
using UnityEngine;

public class objBoom : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
	void OnCollisionEnter (Collision collision) {
        
       if (collision.gameObject.name == "1Bike")
       {
            Component[] components = collision.gameObject.GetComponents(typeof(FixedJoint));
            FixedJoint joint;
            foreach(Component x in components)
            {
                joint = (FixedJoint) x;
                Destroy(joint);
            }
            
            components = collision.gameObject.GetComponents(typeof(HingeJoint));
            foreach(Component x in components)
            {
                HingeJoint damper = (HingeJoint) x;
                Destroy(damper);
                
            } 
            
            // Slows the whole game to 30% speed; nothing in this script sets it back.
            Time.timeScale = 0.3f;
            
        }
    }       
}
