/*
 * Lets the user place, drag, rotate, drop, duplicate and delete level objects in editor mode, and
 * pans the editor camera when the pointer is held near a screen edge. Update does nothing in Play
 * mode. While the button is held, a raycast onto a "LevelObject" latches it, gives it a kinematic
 * rigidbody and records its pose for undo; later frames move it so the grab point stays under the
 * pointer. On release the latch clears, the panel's visibility countdown runs and the panel eases
 * toward the selected object. The public actions work on levelObjectSelected and restart that
 * countdown.
 */
using UnityEngine;

public class editorObjectInput : MonoBehaviour {
    
    public UIScrollList control;
    public Transform guiCamera;
    public Transform guiCameraPersp;
    /// <summary>
    /// 1 while an object is held by the current press, 0 otherwise; cleared only on release.
    /// </summary>
    int latchedFinger = 0;
    public GameObject levelObjectSelected = null;
    public GameObject editorObjectPanel;
    public float objPanelVisibilityTime = 5.0f;
    /// <summary>
    /// Seconds left before the object panel is dismissed; it counts down only while the button is
    /// up.
    /// </summary>
    float opVisTimeWindow = 0.0f;
    EZUIPanel objPanel;
    Vector3 offset = Vector3.zero;
    bool isSliding = false;
    int rigidRestore = 0;
    Vector3 undoPosition = Vector3.zero;
    Quaternion undoRotation = new Quaternion(0, 0, 0, 0);
    
    float initCameraDiff;
	// Use this for initialization

	void Start () {
	 	objPanel = (EZUIPanel) editorObjectPanel.GetComponent(typeof(EZUIPanel));
        EditorCamera = guiCamera.camera;
        // Vertical gap between camera and this object, kept by the last line of Update.
        initCameraDiff = guiCamera.transform.position.y-transform.position.y;
	}
    
    public void selected(){
        GameObject obj = Instantiate(Resources.Load(control.SelectedItem.Text, typeof(GameObject))) as GameObject;
        // z is 0, the plane all dragged objects are kept in.
        obj.transform.position = new Vector3(guiCamera.position.x,guiCamera.position.y,0);
        // Instantiate adds "(Clone)" to the name, so this cuts it back, e.g. "Lava(Clone)" becomes
        // "Lava".
        obj.name = obj.name.Substring(0, obj.name.IndexOf("(Clone)"));
    }
    
    RaycastHit hit;
	Camera EditorCamera;
	// Update is called once per frame
	void Update () {
        
        if (GameData.Mode == GameData.GameStatus.Play) {
            return;
        }
        
        if ( Input.GetMouseButton(0) ) {
            Ray inputCameraRay =  EditorCamera.camera.ScreenPointToRay(Input.mousePosition);
            
            // The latch is set further down, so on the first frame of a press the object is only
            // picked, and moving starts on the next frame.
            if (latchedFinger == 1) {
                Vector3 temp = EditorCamera.camera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x,
                    Input.mousePosition.y,
                    levelObjectSelected.transform.position.z ) );
                
                // z is flattened to 0, then the grab offset is added so the object does not jump
                // to centre on the pointer.
                Vector3 newpos = new Vector3(temp.x, temp.y, 0) + offset;
                levelObjectSelected.rigidbody.MovePosition( newpos );
                
                objPanel.BringIn();
                // Each drag frame refreshes the countdown, so the panel stays up while dragging.
                opVisTimeWindow = objPanelVisibilityTime;
            }
            
            if (Physics.Raycast(inputCameraRay, out hit, 100))     
                    //Was the object touched, is there a level object (lava for example) at the hit point and was it a first touch?
            {
                if (hit.transform.tag == "LevelObject")
                {       // the latchedFinger added so two objects are not picked (second one when there someone is already holding one)     
                    // isSliding stays true until release, so a press that has begun panning the
                    // camera cannot pick up an object.
                    if (latchedFinger == 0 && isSliding == false) {
                        // Offset from the pointer's world point to the object's pivot, with z
                        // dropped at the next line.
                        offset = hit.transform.position - EditorCamera.camera.ScreenToWorldPoint(Input.mousePosition);
                        offset = new Vector3(offset.x, offset.y, 0);
                        
                        levelObjectSelected = hit.transform.gameObject;
                        undoPosition = levelObjectSelected.transform.position;
                        // Child 0's rotation is stored because every rotate action turns child 0,
                        // not the root.
                        undoRotation = levelObjectSelected.transform.GetChild(0).rotation;
                        levelObjectSelected.AddComponent<Rigidbody>();
                        levelObjectSelected.rigidbody.useGravity = false;
                        // Kinematic, gravity-free and rotation-frozen, so MovePosition moves it
                        // without physics pushing it around.
                        levelObjectSelected.rigidbody.isKinematic = true;
                        levelObjectSelected.rigidbody.constraints = RigidbodyConstraints.FreezeRotation ;
                        // GetComponentsInChildren includes the object itself, so every body in the
                        // hierarchy becomes kinematic while held.
                        Rigidbody[] rigids = levelObjectSelected.GetComponentsInChildren<Rigidbody>();
                        foreach (Rigidbody rigid in rigids) 
                        {
                
                         rigid.isKinematic = true;
                         rigidRestore = 1;
                
                         }
                        print("latched");
                        latchedFinger = 1;
                    }
                }
            }
            
            
            // Edge zones: right or left eighth (above the bottom quarter) pans 0.5 per frame; the
            // top sixth pans up 0.3; the band from a quarter to height/2.8 pans down 0.3 only
            // while camera y is above 14. At height 720 the top zone is y above 600 and the down
            // band is 180 to about 257.
            if (Input.mousePosition.x > Screen.width - Screen.width / 8 && Input.mousePosition.y > Screen.height * 0.25f) {
                    EditorCamera.transform.position += new Vector3(0.5f, 0, 0);
                    isSliding = true;
            }
            else if (Input.mousePosition.x < Screen.width / 8 && Input.mousePosition.y > Screen.height * 0.25f) {
                    EditorCamera.transform.position -= new Vector3(0.5f, 0, 0);
                    isSliding = true;
            }
            else if (Input.mousePosition.y > Screen.height - Screen.height / 6) {
               
                // Subtracting a negative y moves the camera up.
                EditorCamera.transform.position -= new Vector3(0, -0.3f, 0);
                isSliding = true;
            }
            else if (Input.mousePosition.y > Screen.height * 0.25f) { 
                if (Input.mousePosition.y < Screen.height / 2.8f) {
                    if (EditorCamera.transform.position.y > 14) {
                        EditorCamera.transform.position -= new Vector3(0, 0.3f, 0);
                        isSliding = true;
                    }
                }
            }
            
        }
        else { 
            // Clearing the latch lets the next press pick a different object.
            latchedFinger = 0;
            offset = Vector3.zero;
            
            opVisTimeWindow -= Time.deltaTime;
            
            if (opVisTimeWindow < 0) {
                objPanel.Dismiss();
            }
            
            if (levelObjectSelected) {
                // t is deltaTime*6, so at 60 fps the panel covers about 10% of the remaining
                // distance each frame.
                editorObjectPanel.transform.position = Vector3.Lerp(editorObjectPanel.transform.position, 
                                                                new Vector3(levelObjectSelected.transform.position.x, 
                                                                            levelObjectSelected.transform.position.y, 
                                                                            editorObjectPanel.transform.position.z), 
                                                                Time.deltaTime * 6);
            }
            if (isSliding) {
                isSliding = false;
            }
            
            if (rigidRestore == 1)
            {
                rigidRestore = 0;
            }
            
        }
        
        // Runs every edit-mode frame, keeping the panel no lower than y 4.79.
        if (editorObjectPanel.transform.position.y < 4.79f) editorObjectPanel.transform.position = new Vector3(editorObjectPanel.transform.position.x, 
                                                                                    4.79f, 
                                                                                    editorObjectPanel.transform.position.z);
        // This object tracks the camera's x and keeps the initial vertical gap.
        transform.position = new Vector3(EditorCamera.transform.position.x, EditorCamera.transform.position.y-initCameraDiff, transform.position.z);
    }
    
    public void undo() {
        // Restores the pose captured when the object was last latched; the rigidbody settings are
        // left as they are.
        levelObjectSelected.transform.position = undoPosition;
        levelObjectSelected.transform.GetChild(0).rotation = undoRotation;
        objPanel.Dismiss();
        }
    
    public void rotateLeftBack()
    {
       opVisTimeWindow = objPanelVisibilityTime;
       levelObjectSelected.transform.GetChild(0).RotateAroundLocal(Vector3.forward,-0.005f);  
    }
    
    public void rotateLeft()
    {
       opVisTimeWindow = objPanelVisibilityTime;
       levelObjectSelected.transform.GetChild(0).RotateAroundLocal(Vector3.forward,0.005f);  
    }
    
    public void rrotateLeft()
    {
       opVisTimeWindow = objPanelVisibilityTime;
       // Snaps y to a multiple of 45 then steps back 45; x is rounded to a whole degree and z
       // kept. Example: y 100 gives round(2.22)=2, 90, minus 45 is 45.
       levelObjectSelected.transform.GetChild(0).rotation = Quaternion.Euler( new Vector3(Mathf.Round(levelObjectSelected.transform.GetChild(0).eulerAngles.x),
                                                                                             Mathf.Round(levelObjectSelected.transform.GetChild(0).eulerAngles.y / 45) * 45 - 45,
                                                                                             levelObjectSelected.transform.GetChild(0).eulerAngles.z));
    }
    
    public void rotateRight()
    {
      
       opVisTimeWindow = objPanelVisibilityTime;
       // Same snap, stepping forward: y 100 gives 90 plus 45, 135.
       levelObjectSelected.transform.GetChild(0).rotation = Quaternion.Euler( new Vector3(Mathf.Round(levelObjectSelected.transform.GetChild(0).eulerAngles.x),
                                                                                             Mathf.Round(levelObjectSelected.transform.GetChild(0).eulerAngles.y / 45) * 45 + 45,
                                                                                             levelObjectSelected.transform.GetChild(0).eulerAngles.z));
    }
    
    public void drop()
    {
       opVisTimeWindow = objPanelVisibilityTime;
       // Switches the body to dynamic with gravity, a large mass and high drag, so the object
       // falls and settles without spinning.
       levelObjectSelected.rigidbody.useGravity = true;
       levelObjectSelected.rigidbody.isKinematic = false;
       levelObjectSelected.rigidbody.mass = 20000;
       levelObjectSelected.rigidbody.angularDrag = 3.0f;
       levelObjectSelected.rigidbody.drag = 10.0f;
       levelObjectSelected.rigidbody.constraints = RigidbodyConstraints.FreezeRotation ;
    }
    
    public void delete()
    {
        opVisTimeWindow = objPanelVisibilityTime;
        // Clearing the reference stops Update from moving the panel toward a destroyed object.
        Destroy(levelObjectSelected);
        levelObjectSelected = null;
        objPanel.Dismiss();
    }
    
    public void duplicate()
    {
       opVisTimeWindow = objPanelVisibilityTime;
       GameObject obj = Instantiate(levelObjectSelected) as GameObject;
       // The copy is placed one collider width to the right of the original, on z 0.
       obj.transform.position = new Vector3(levelObjectSelected.transform.position.x + levelObjectSelected.collider.bounds.size.x, 
                                            levelObjectSelected.transform.position.y, 
                                            0);
       obj.name = obj.name.Substring(0, obj.name.IndexOf("(Clone)"));
    }
    
    /// <summary>
    /// Rounds up to the next multiple of roundto via Ceil(n/r)*r: 7 and 5 give ceil(1.4)=2, so 10;
    /// -7 and 5 give ceil(-1.4)=-1, so -5. A roundto of 0 returns the input unchanged.
    /// </summary>
    public float RoundUpToNearest(float passednumber, float roundto){
	
 	if( roundto == 0){
		// Can't divide by zero, might as well return the passednumber
		return passednumber;
	}else{
		print(Mathf.Ceil(passednumber/roundto)*roundto);
		return Mathf.Ceil(passednumber/roundto)*roundto;
  		}
	}
	
}
