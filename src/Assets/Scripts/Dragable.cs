// A level object in the editor: counts the other level objects it overlaps, for it cannot be dropped onto them.
using UnityEngine;

public class Dragable : MonoBehaviour {
	public int noDrop;
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("LevelObject")) noDrop++;
	}
	
	void OnTriggerExit (Collider other) {
		if(other.CompareTag("LevelObject") && noDrop > 0) noDrop--;
	}
}
