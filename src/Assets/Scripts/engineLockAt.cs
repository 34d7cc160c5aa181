/*
 * Each frame, turns this object in its parent's space to face the target.
 */
using UnityEngine;

public class engineLockAt : MonoBehaviour {
	
	public Transform target;
	
	void Update() {
		
		// Local positions only give a true direction when both objects share a parent.
		Vector3 pos = target.localPosition - transform.localPosition;
		
		Quaternion rot = Quaternion.LookRotation(pos);
		
		transform.localRotation = rot;
	}
}
