/*
 * Works as a drag target for the cannon: at start it stores its local position in the cannon's
 * startPos and hides itself.
 */
using UnityEngine;

public class cannonTargetScript : MonoBehaviour {
	
	public GameObject Cannon;
    public Camera CannonCamera;
    private cannonScript cannonScript = null;
    
	// Use this for initialization
	void Start () {
       cannonScript = Cannon.transform.GetComponent<cannonScript>();
	   cannonScript.startPos = transform.localPosition;
	   
	   gameObject.SetActive(false);
	}  

   void OnEZDragDrop(EZDragDropParams parms) {
		
		// A cancelled drag fires the cannon and hides the target again.
		if (parms.evt == EZDragDropEvent.CancelDone) {
			parms.dragObj.DropHandled = true;
            cannonScript.fireCannon();
            gameObject.SetActive(false);
             
		}
		
	}

}
