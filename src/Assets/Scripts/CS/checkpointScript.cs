/*
 * Notifies levelLoad once when the object named frame enters this checkpoint trigger.
 */
using UnityEngine;

public class checkpointScript : MonoBehaviour
{
private levelLoad levelKeeper; 
public GameObject checkpointMaterial; 

private void Start () {
//go find level to hide
levelKeeper = GameObject.Find("LevelLoader").GetComponent<levelLoad>();

}


private void OnTriggerEnter(Collider other)
{
	if (other.gameObject.name == "frame") {
levelKeeper.hitCheckpoint();
// Disabled so it fires once; the collider is also recorded in levelKeeper's collidersToUndo list.
collider.enabled = false;
levelKeeper.collidersToUndo.Add(collider); 
checkpointMaterial.renderer.material.color = Color.green;
}
}
}
