/*
 * When the object named frame enters, flags duck tutorial 1, slows time and reveals the HoldToDuck
 * children.
 */
using UnityEngine;

public class DuckTut : MonoBehaviour
{
	public GameObject HoldtoDuckTut;
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.name !="frame")
		{
			return;
		}
		
		GameData.pressTutorial = 1;
		
		// Time runs at one hundredth of normal speed, not fully stopped.
		Time.timeScale = 0.01f;
		
		HoldtoDuckTut = GameObject.Find ("HoldToDuck");
		
		foreach(Transform obj in HoldtoDuckTut.transform)
		{
			obj.gameObject.SetActive(true);
		}
	}
}
