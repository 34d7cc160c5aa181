/*
 * Switches between play and editor views. Entering the editor slides the control GUI down and the
 * interface GUI up by 100, places the editor camera and sets GameData.Mode; the editor camera is
 * enabled only when the slide finishes, through the callback overload. Leaving it restores the
 * action camera at once and slides the GUI back after a 0.4 s delay.
 */
using UnityEngine;

public class toggleGUI : MonoBehaviour {

	public GameObject controlGui;
	public GameObject interfaceGui;
	public Camera actionCamera;
	public Camera editorCamera;
	public Camera editorCameraPersp;
	private int editorShowing;
	
	private float editorCameraInitX;
	
	// Use this for initialization
	void Start () {
		// Keeps the editor camera's x offset: action at 50 and editor at 10 give 40, so opening
		// the editor with the action camera at 200 puts the editor camera at 160.
		editorCameraInitX = actionCamera.transform.position.x - editorCamera.transform.position.x;
	}
	
	private void toggleGUIButtons(){
		print("toggle");
		if(editorShowing == 0){
			AnimatePosition.Do(controlGui, EZAnimation.ANIM_MODE.By, new Vector3(0, -100, 0), EZAnimation.backIn, .4f, 0, null, null);
			AnimatePosition.Do(interfaceGui, EZAnimation.ANIM_MODE.By, new Vector3(0, 100, 0), EZAnimation.backIn, .4f, 0, null, switchCamera);
			editorShowing = 1;
			editorCamera.transform.position = new Vector3 (actionCamera.transform.position.x - editorCameraInitX,editorCamera.transform.position.y,editorCamera.transform.position.z);
			GameData.Mode = GameData.GameStatus.Editor;
		}else{
			switchCamera();
			AnimatePosition.Do(controlGui, EZAnimation.ANIM_MODE.By, new Vector3(0, 100, 0), EZAnimation.backOut, .4f, .4f, null, null);
			AnimatePosition.Do(interfaceGui, EZAnimation.ANIM_MODE.By, new Vector3(0, -100, 0), EZAnimation.backOut, .4f, .4f, null, null);
			editorShowing = 0;
			GameData.Mode = GameData.GameStatus.Play;
		}
	}
	
	void switchCamera(){
		actionCamera.enabled = true;
		editorCamera.enabled = false;
	}
	
	void switchCamera(EZAnimation del){
		actionCamera.enabled = false;
		editorCamera.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
