/*
 * Lets the player edit a single selected level object (myObject) and its rotating child: quarter
 * turns, fine rotation toward the camera, dropping it under physics, deleting it, or spawning a
 * new one from the clicked list entry. Update runs the shared fadeTimer down only while paused is
 * below 1. When the timer goes negative, these controls move off-screen to x -500 and Mover is
 * shown. Gravity bodies in spawned boxes, obstacles and Cone2 objects are made kinematic and their
 * local pose is saved in RigidResets. editorOptions.test and edit use that list to release the
 * bodies and put them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class editorInput : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares it; rotateUp and resetTimer put it back to 5 seconds.
	/// </summary>
	public static float fadeTimer = 5;
	public Transform myObject;
	public Transform childObject;
	public UIScrollList editorlist;
	/// <summary>
	/// Degrees per rotateUp call; Update raises it and resets it, so holding rotate speeds up.
	/// </summary>
	private float incrementRotate = 0.1f;
	public Rigidbody lastRigid;
	public GameObject Mover;
	public int paused = 1;
	public List<rigidReset> RigidResets = new List<rigidReset>();
	
	/// <summary>
	/// Saves one body's local pose so it can be restored after a test drive.
	/// </summary>
	public class rigidReset{
		public Vector3 pos;
		public Quaternion rot;
		public Transform obj;
		public rigidReset(Transform obj, Vector3 pos,Quaternion rot){
			this.obj = obj;
			this.pos=pos;
			this.rot=rot;
		}
		
		
		/// <summary>
		/// Kinematic is set first so physics cannot move the body while its pose is written back.
		/// </summary>
		public void reset(){
			obj.rigidbody.isKinematic=true;
			obj.localPosition=pos;
			obj.localRotation=rot;
		}
		
		/// <summary>
		/// Coroutine: physics takes over only after a 0.1 s delay.
		/// </summary>
		public IEnumerator  activate(){
			yield return new WaitForSeconds(0.1f);
			obj.rigidbody.isKinematic=false;
		}
		
	}
	
	void showMover(){
		if (Mover){
			Mover.SetActive(true);	
		}
	}
	
	public void hideMover(){
		if (Mover){
			Mover.SetActive(false);
		}
	}
	
	
	void rotateObject(){
	
		Vector3 angle = childObject.eulerAngles;
		// Each call adds a 90 degree turn around world Y to the child.
		angle+=new Vector3(0,90.0f,0);
		childObject.eulerAngles=angle;
	}
	
	void rotateUp(){
		fadeTimer=5.0f;
		print("rotating");
		// The axis runs through the child's own position along the camera's view direction, so the
		// child spins in the screen plane.
		childObject.RotateAround(childObject.position, -Camera.main.transform.forward, incrementRotate);
	}
	
	void drop(){
			
		// Objects whose noDrop is 1 or more are never given a body.
		if (myObject.GetComponent<Dragable>().noDrop<1){
			myObject.gameObject.AddComponent(typeof(Rigidbody));
			lastRigid = myObject.rigidbody;
			lastRigid.mass=1000.0f;
			lastRigid.useGravity=true;
			// Freezing Z position and Y rotation keeps the dropped object in its current depth
			// plane.
			lastRigid.constraints=RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
			transform.position=new Vector3(-500.0f, 0, 0);
			
			if (Mover){
				showMover();	
			}
			
		}
	}
	
	void delete(){
		Destroy(myObject.gameObject);
		transform.position = new Vector3(-500.0f, 0, 0);
	}
	
	void createMe(){
		print (editorlist.LastClickedControl.gameObject.name);
		GameObject obj = (GameObject)Instantiate(Resources.Load("LevelObjects/"+ editorlist.LastClickedControl.gameObject.name,typeof(GameObject)));
		// Removes Unity's "(Clone)" suffix so the name matches the prefab, which saveLevel writes
		// as the object type.
		obj.name = obj.name.Substring(0,obj.name.IndexOf("(Clone)"));
		obj.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,0);
		
		if (obj.name.IndexOf("boxes")>=0 || obj.name.IndexOf("obstacle") >=0 ||  obj.name.IndexOf("Cone2") >=0){
		Rigidbody[] rigids = obj.GetComponentsInChildren<Rigidbody>();
		
		foreach ( Rigidbody rigid in rigids){
			  if (rigid.useGravity==true){
			 	rigid.isKinematic=true;
				RigidResets.Add(new rigidReset(rigid.transform,rigid.transform.localPosition,rigid.transform.localRotation));
			}         
		}
		}
		
		// A "stars" effect spawns 5 units nearer the camera, in negative Z, than the new object.
		Object.Instantiate(Resources.Load("stars",typeof(GameObject)),obj.transform.position+new Vector3(0,0,-5),obj.transform.rotation);
	}
	
	void Update () {
		
		if (paused<1){
			fadeTimer-=Time.deltaTime;
		}
		// Runs every frame after expiry until resetTimer refills the timer.
		if (fadeTimer<0 && gameObject.activeSelf){
			transform.position = new Vector3(-500.0f, 0, 0);
			showMover();
		}
		// For example, right after rotateUp sets the timer to 5 with paused at 0, the timer stays
		// above 4.9 for about 0.1 s. During that time the step grows by 0.01 per frame, and
		// afterwards it drops back to 0.1.
		if (paused<1 && fadeTimer>4.9f){
			incrementRotate+=0.01f;	
		}else{
			incrementRotate=0.1f;
		}
		
	}
	
	public void resetTimer(){
		paused = 1;
		fadeTimer=5.0f;
	}
	
}
