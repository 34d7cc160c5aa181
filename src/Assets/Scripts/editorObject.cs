/*
 * Every frame, sweeps this object's rigidbody forward up to 10 units and logs the distance to any
 * obstacle hit.
 */
using UnityEngine;

public class editorObject : MonoBehaviour {
public RaycastHit hit;	

void Update () {
      if (rigidbody.SweepTest(transform.forward, out hit, 10)){             
       Debug.Log(hit.distance + "mts distance to obstacle");   
     }	
	}
}
