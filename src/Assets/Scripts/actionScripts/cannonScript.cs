/*
 * Lets the player load a body found by the name "MainBody" into a cannon, aim it and fire it. A
 * collider named "frame" entering the trigger sets the loaded flag and hands the camera over to
 * cannon mode. While loaded, holding the mouse button drags targetToLookAt under the cursor and
 * turns this object toward it, and the body is held still and drawn toward Cannon. Releasing the
 * button calls fireCannon, which cannonScript also exposes to cannonTargetScript. fireCannon
 * pushes the body along the last aim, plays the effects and gives the camera back to following the
 * body.
 */
using UnityEngine;
using System.Collections;

public class cannonScript : MonoBehaviour {
	
	public GameObject targetToLookAt;
    public GameObject Cannon;
    public Camera CannonCamera;
    public GameObject cannonTarget;
    private CameraControl cameraControl;
    public AudioSource audiofile;
    
    public enum force {
		big,
		small
	}

	public force forcePower = force.big;
    GameObject main;
    public GameObject max;
    
    /// <summary>
    /// A value of 1 means loaded: OnTriggerEnter sets it, fireCannon clears it, and Update branches
    /// on it every frame.
    /// </summary>
    int maxInsideCannon = 0;
    public Vector3 startPos;
    
    Vector3 aim;
    Quaternion desiredRotation;
    
	// Use this for initialization
	void Start () {
        main = GameObject.Find("MainBody");
        max = GameObject.Find("Max_Low");
		cameraControl = Camera.main.GetComponent(typeof(CameraControl)) as CameraControl;
        targetToLookAt.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	    if (maxInsideCannon == 1)
        {
            if (Input.GetMouseButton(0))
            {
                if (!targetToLookAt.activeSelf) targetToLookAt.SetActive(true);
                //map the touch positon into world space
                //connect the touch in word space back to the character object
                Vector3 point = Input.mousePosition;
                // The depth passed is the target's z minus the camera's z, so the cursor projects
                // onto the target's own plane; for example, a camera at z -10 and a target at z 0
                // give a depth of 10.
                Vector3 diff = Camera.main.ScreenToWorldPoint(new Vector3(point.x, point.y, targetToLookAt.transform.position.z - Camera.main.transform.position.z)) - targetToLookAt.transform.position ;
                // Zeroing z keeps the drag in the target's plane.
                diff.z = 0;
                targetToLookAt.rigidbody.MovePosition( targetToLookAt.rigidbody.position+diff );
                
                // aim points from the target to Cannon, so LookRotation(-aim) faces from the
                // cannon toward the dragged target.
                aim = Cannon.transform.position - targetToLookAt.transform.position;
                desiredRotation = Quaternion.LookRotation(-aim);
                transform.rotation = Quaternion.Lerp(transform.rotation, desiredRotation, Time.deltaTime * 3);
                transform.rotation = desiredRotation;
            }
            if (Input.GetMouseButtonUp(0))
            {
                fireCannon();    
            }
            
            // Clearing the velocity every frame stops the body from falling while the Lerp eases
            // it toward Cannon by a fraction of the gap each frame.
            main.rigidbody.velocity = Vector3.zero;
            main.transform.position = Vector3.Lerp(main.transform.position, Cannon.transform.position, Time.deltaTime);
            
        }
        else if (main.transform.position.y > transform.position.y)
        {
            // When not loaded and the body is above this object, the cannon keeps pointing at the
            // body.
            aim = Cannon.transform.position - main.transform.position;
            desiredRotation = Quaternion.LookRotation(-aim);
            transform.rotation = Quaternion.Lerp(transform.rotation, desiredRotation, Time.deltaTime * 10);
            transform.rotation = desiredRotation;
        }
       
	}
   
 
    public void fireCannon ()
    {
       audiofile.Play();
       targetToLookAt.SetActive(false);
       maxInsideCannon = 0;
       max.animation.Play("Salute");
       // The force is -80 times aim, so the shot goes from the cannon toward the target and grows
       // with the drag distance: a target 2 units away gives a force of 160.
       main.rigidbody.AddForce(aim*(-80)); 
       transform.FindChild("smoke").GetComponent<ParticleEmitter>().Emit(50);
       cameraControl.cannonActive = false;
       cameraControl.target = main.transform;
       // Hides the target again after 2 seconds.
       StartCoroutine(resetCannon(2.0f));
    }
    
    IEnumerator resetCannon(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        targetToLookAt.SetActive(false);
        
    }
    
    
    
    void OnTriggerEnter (Collider collider)  
    {
        // The "ragdoll" check reads two parent levels up, so a matching "frame" must have both.
        if (collider.gameObject.name == "frame" && collider.transform.parent.parent.gameObject.name != "ragdoll" ) {
            maxInsideCannon = 1;
            max.animation.Play("Salute");
            cameraControl.cannonActive = true;
            cameraControl.target = main.transform;
            
            
        }  
    
    }
}
