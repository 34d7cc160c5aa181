/*
 * Lowers or raises the parent bridge in turn each time max_Neck enters, and keeps the state in
 * bridgeCount.
 */
using UnityEngine;

public class rail360bridge : MonoBehaviour
{
	
	public int bridgeCount;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnTriggerEnter (Collider collision)
	{
		if (collision.gameObject.name == "max_Neck")
		{
			
			// A count of 0 plays BridgeDown at 1.2 speed and sets 1; any other value plays
			// BridgeUp at 1.5 speed and sets 0.
			if(bridgeCount==0)
			{
			(transform.parent.animation["BridgeDown"].speed) = 1.2f;
			
			transform.parent.animation.Play ("BridgeDown");
			
			bridgeCount = 1;
			}
			else
			{
			(transform.parent.animation["BridgeUp"].speed) = 1.5f;
			
			transform.parent.animation.Play ("BridgeUp");
			
			bridgeCount = 0;
			}
			
		}
		
		
		
	}
}
