/*
 * Pressing c toggles a recording mode that drops a coin prefab behind this object as it moves
 * along x.
 */
using System;
using UnityEngine;

public class coinMaker : MonoBehaviour
{
private int make = 0;
private Vector3 lastPos;
public float step;

private void Start () {
}
private void Update () {
if (Input.GetKeyDown("c") && make == 0)
	{
	make = 1;
	print("make coins");
	lastPos = transform.position;
	} else if (Input.GetKeyDown("c") && make == 1) {
	 make = 0;
	 print("sto making coins");
	}

	
if (make == 1) {
// Example: with step 2 and lastPos.x 0, a coin spawns at the old position once x exceeds 2, then
// lastPos moves to here.
if ((transform.position.x - step) > lastPos.x) {
GameObject coin = (Instantiate(Resources.Load("LevelObjects/coin")) as GameObject); 
coin.name = coin.name.Substring(0, coin.name.IndexOf("(Clone)"));
coin.transform.position = lastPos;
lastPos = transform.position;

}}
}//Update
}
