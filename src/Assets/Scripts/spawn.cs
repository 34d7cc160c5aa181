/*
 * Places an angel prefab here and sets the main camera to death-scene mode, following the angel's
 * hips.
 */
using UnityEngine;

public class spawn : MonoBehaviour
{
	public void spawnAngel ()
	{

		GameObject angelGraveTemp;
		// Resources.Load needs an asset named angel inside a Resources folder.
		angelGraveTemp = (GameObject)Instantiate (Resources.Load ("angel"));

		angelGraveTemp.transform.position = transform.position;
		
		CameraControl deathCam = Camera.main.GetComponent (typeof(CameraControl)) as CameraControl;
		
		deathCam.deathScene = true;
		
		deathCam.target = angelGraveTemp.transform.Find ("group1/pasted__group/pasted__pasted__Character1_Reference/Max_Hips").transform;

	}

}
