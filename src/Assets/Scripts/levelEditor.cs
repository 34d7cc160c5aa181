/*
 * Holds the inspector settings for time and speed trials, and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class levelEditor : MonoBehaviour {

	public enum ObjOptions {
		No,
		Yes
	}
	
	public ObjOptions timeTrial = ObjOptions.No;
	public int timeTrialTime = 0;
	
	public ObjOptions speedTrial = ObjOptions.No;
	public Vector3 speedTrialLimits = new Vector3(10, 20, 30);
	
}
