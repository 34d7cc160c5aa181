/*
 * Collects a dollar when the frame, either wheel collider or max_Neck enters its trigger:
 * levelLoad is notified and the dollar object is deactivated.
 */
using UnityEngine;

public class dollarHit : MonoBehaviour
{
private levelLoad levelKeeper;

private void Start () {
//go find level to hide
levelKeeper = GameObject.Find("LevelLoader").GetComponent<levelLoad>();

}

private void OnTriggerEnter(Collider collision)
{
	if (collision.gameObject.name == "frame"  || collision.gameObject.name == "BackCollider"  || collision.gameObject.name == "FrontCollider" || collision.gameObject.name == "max_Neck" ) {
	levelKeeper.gotDollar();
	gameObject.SetActive(false);
	}
}
}
