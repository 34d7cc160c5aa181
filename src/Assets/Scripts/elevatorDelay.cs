using UnityEngine;

public class elevatorDelay : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		animation["ElevatorAnim"].time = 10.0f;
		animation.Play();
		}
}
