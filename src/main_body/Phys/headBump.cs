/*
 * Turns hard head hits into a ragdoll: a contact on the ActiveHelmet collider from an object whose
 * name is not excluded is measured by impact speed.
 */
using UnityEngine;

public class headBump : MonoBehaviour {
	
	public PlayerScript controlScript;
	
	void OnCollisionEnter(Collision collision)
	{
	if(controlScript == null)return;
	
		foreach (ContactPoint contact in collision.contacts) 
		{
			if(contact.otherCollider.name == "ActiveHelmet")	//contact
			{
				print("HeadBumb");
				
				if(collision.gameObject.name != "Dollar"  && collision.gameObject.name != "MainBody" && collision.gameObject.name != "Cone" && collision.gameObject.name != "Cube" )
				{
					
				// Squared speed, so the 100 limit means a speed above 10; (6,8,0) gives exactly
				// 100 and does not trigger.
				float forceIt = collision.relativeVelocity.sqrMagnitude;
				
				print("HeadBumb:" + collision.gameObject.name + " at force:" + forceIt);
				
					if(forceIt > 100)	//too much impact
					{
						controlScript.spawnRagdoll();
					}	
				}
			}
		}
	}
}
