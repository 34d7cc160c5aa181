/*
 * Pans and zooms an editor camera. Direction calls move this object and Update copies its position
 * onto editorCamera every frame. Each move resets timer to 5, so for 0.1 s after it the step grows
 * by 0.01 per frame, then drops back to 0.1. zoom cycles through three orthographic sizes.
 */
using UnityEngine;

public class moveEditorCamera : MonoBehaviour {

	float incrementMove = 0.1f;
	public UIActionBtn zoomBtn;
	
	int zoomState;
	
	public float timer=5;
	
	public EZScreenPlacement[] screenPlacements;
	
	public Camera editorCamera;
	
	public editorInput mainEditorScript;
	
	// Update is called once per frame
	void Update () {
		
		editorCamera.transform.position = transform.position;
		
		timer-=Time.deltaTime;
		if (timer>4.9f){
			incrementMove += 0.01f;
		} else {
			incrementMove = 0.1f;
		}
		
	}
	
	void right(){
		timer=5;
		// Subtracting Vector3.left moves toward +x; the other handlers use the same inverted form.
		transform.position -= Vector3.left * incrementMove;
	}
	
	void left(){
		timer =5;
		transform.position -= Vector3.right * incrementMove;
		
	}
	
	void up(){
		timer=5;
		transform.position-= Vector3.down * incrementMove;
	}
	
	void down(){
		timer=5;
		// Only pans down while y is above 15; a single step can still end slightly below it.
		if(transform.position.y>15)
			transform.position -= Vector3.up * incrementMove;
	}
	
	void zoom(){
		zoomState+=1;
		// Wraps 0, 1, 2 back to 0; zoom levels 1 and 2 also centre vertically on the editor's
		// selected object.
		if(zoomState == 3){
			zoomState = 0;
		}
		switch(zoomState){
			case 0:
				editorCamera.orthographicSize = 21.42f;
				zoomBtn.Text = "1:1";
				
			break;
			case 1:
				editorCamera.orthographicSize = 30.0f;
				zoomBtn.Text = "1:2";
				if (mainEditorScript.myObject){
					transform.position = new Vector3(transform.position.x,mainEditorScript.myObject.transform.position.y, transform.position.z);
				}
			break;
			case 2:
				editorCamera.orthographicSize = 10.0f;
				zoomBtn.Text = "2:1";
				if (mainEditorScript.myObject){
					print (mainEditorScript.myObject.transform.position.y);
					transform.position = new Vector3(transform.position.x,mainEditorScript.myObject.transform.position.y, transform.position.z);
				}
			break;
			
		}
	
	}
}
