/*
 * Turns a held mouse button or touch into rider controls on PlayerScript. Each frame while held,
 * it ducks if the pointer sits at the press point, balances toward the direction moved since the
 * last frame, and flips forward or backward once the pointer is more than 20 pixels right or left
 * of the press point. Several of these can fire in the same frame. Releasing calls idle.
 */
using UnityEngine;

public class slideControls : MonoBehaviour {

	private bool fingerLatched;
	private Vector3 initFingerPosition;
	private Vector3 fingerPosition;
	private float tapTimeWindow = 0.3f;
	private float tapTimer;
	private PlayerScript control;
	
	// Use this for initialization
	void Start () {
		control = transform.GetComponent<PlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0) && !fingerLatched){
			fingerLatched = true;
			initFingerPosition = fingerPosition = Input.mousePosition;	
			print("finger latched");
			tapTimer = tapTimeWindow;
		}
		if(!Input.GetMouseButton(0) && fingerLatched){
			fingerLatched = false;
			print("finger unlatched");
			// A release within 0.3 s of the press only logs a tap.
			if(tapTimer >= 0){
				print("Tap");
			}
			control.idle();
		}
		if(fingerLatched){
			tapTimer -= Time.deltaTime;
			if(initFingerPosition == Input.mousePosition){
				control.goDuck();
			}
			if(Input.mousePosition.x < fingerPosition.x){
				print ("balance left");
				control.balanceLeft();
			}
			if(Input.mousePosition.x > fingerPosition.x){
				print("balance right");
				control.balanceRight();
			}
			if(Input.mousePosition.x - initFingerPosition.x > 20){
				print ("spin Forward");
				control.flipForward();
				
			}
			if(Input.mousePosition.x - initFingerPosition.x < -20){
				print ("spin Back");
				control.flipBackward ();
			}
			fingerPosition = Input.mousePosition;
		}
	}
	
	
}
