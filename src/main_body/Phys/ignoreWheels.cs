using UnityEngine;

public class ignoreWheels : MonoBehaviour {
	// Use this for initialization
	void Start () {
	Physics.IgnoreLayerCollision(10,11,true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
