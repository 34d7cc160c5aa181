/*
 * Each frame, holds this object a fixed offset above the target and aims it straight down, turned
 * to the target's heading.
 */
using UnityEngine;

public class BlobShadowController : MonoBehaviour {
	
	public Transform target;
	public float height = 5.0f;
	
	void Update() {
		transform.position = target.position + new Vector3(0.1f, 1.0f * height, 0.2f);
		transform.rotation = Quaternion.LookRotation(-Vector3.up, target.forward);
	}
}
