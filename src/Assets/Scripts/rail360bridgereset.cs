/*
 * A second trigger raises the linked bridge if max_Neck arrives while it is still lowered.
 */
using UnityEngine;

public class rail360bridgereset : MonoBehaviour
{
	public rail360bridge bridgeScript;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnTriggerEnter (Collider collision)
	{
		
		
		// A count of 0 means BridgeUp already ran, so nothing is replayed.
		if (bridgeScript.bridgeCount == 0)
		{
			return;
		}
		if (collision.gameObject.name == "max_Neck")
		{
			(transform.parent.animation["BridgeUp"].speed) = 1.5f;
			
			transform.parent.animation.Play ("BridgeUp");
			
			// Sets the shared count back to 0 so that the toggle trigger lowers the bridge next
			// time.
			bridgeScript.bridgeCount = 0;
		}
		
	}
}
