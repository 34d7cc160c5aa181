/*
 * Plays the left and right turn animations alternately at double speed each time the frame object
 * enters.
 */
using UnityEngine;

public class Tank_360 : MonoBehaviour
{
	GameObject bridge;
	public int bridgeCount;
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.name == "frame")
		{
			// A bridgeCount of 0 plays left and sets 1; any other value plays right and sets 0.
			if (bridgeCount == 0)
			{
				((gameObject.animation["Tank360AnimLeft"]).speed) = 2.0f;
				gameObject.animation.Play("Tank360AnimLeft");
				bridgeCount = 1;	
			}

			else
			{
				((gameObject.animation["tank360AnimRight"]).speed) = 2.0f;
				gameObject.animation.Play("tank360AnimRight");
				bridgeCount = 0;	
			}
		}
		
	}
}
