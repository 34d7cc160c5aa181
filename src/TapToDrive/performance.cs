/*
 * Applies the low-detail setting at startup by turning off the shadow projector.
 */
using UnityEngine;

public class performance : MonoBehaviour {
	public Transform interfaceGUI;
	public enum platform {
		iPad1Gen,
		iPad2Gen,
		iPad3Gen,
		iPhone3GS,
		iPodTouch3Gen,
		iPodTouch4Gen,
		iPhone4,
		iPhone4S,
		iPhone5,
		Unknown
	};
	
	public platform selectedPlatform;
	 public Vector3 GUIScale;
	public GameObject shadowProjector;
	// Use this for initialization
	void Awake () {
		// Throws if shadowProjector is left unassigned.
		shadowProjector.SetActive(false);
		GameData.detail = "_low";
	}
}
