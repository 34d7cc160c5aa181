/*
 * Adds an upward boost when both wheels land after a long spell with both off the ground.
 */
using UnityEngine;

public class collidersTweaks : MonoBehaviour
{
public WheelCollider frontCollider;
public WheelCollider backCollider;
private float jumpTime = 1;

private void Start () {

}
private void Update () {
if (!backCollider.isGrounded && !frontCollider.isGrounded) {
	jumpTime -= Time.deltaTime;
}

if (backCollider.isGrounded && frontCollider.isGrounded)
{
if (jumpTime < 0)
{

print("FORCE!");
print (this.transform.InverseTransformDirection(this.rigidbody.angularVelocity));
print (this.transform.rotation.eulerAngles.x);

// Vertical speed is cleared first so the boost always leaves the body rising at exactly 7.
rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
rigidbody.AddForce(Vector3.up * 7, ForceMode.VelocityChange);
 
// Every frame with both wheels down resets this, so the boost needs over 1.4 s of both-airborne
// time (1 s before the first landing).
jumpTime = 1.4f;
} else {
jumpTime = 1.4f;

}
}
}

private void OnCollisionEnter(Collision collision) {

}
private void OnCollisionExit (Collision collision) {
}
}
