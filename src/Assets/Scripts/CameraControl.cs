// The main camera's rig: follows its target along the course, closer on a death or a challenge result, wider in a cannon.
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public Transform target;
	public bool Active;
	public bool deathScene;
	public bool cannonActive;
	public bool message;
	private Vector3 offset = new Vector3(6, 3, -20);
	
	void LateUpdate () {
		if(target == null || (!Active && !message)) return;
		Vector3 off = message ? new Vector3(0, 1, -8) : deathScene ? new Vector3(0, 2, -10) : cannonActive ? new Vector3(10, 8, -35) : offset;
		transform.position = Vector3.Lerp(transform.position, target.position + off, Mathf.Clamp01(Time.deltaTime * 5));
	}
	
	public void revert (Transform bike) {
		target = bike;
		deathScene = false;
		cannonActive = false;
		transform.position = bike.position + offset;
	}
}
