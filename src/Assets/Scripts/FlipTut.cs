/*
 * Flags tutorial 2, slows time and switches on the children of HoldToFlip when the frame object
 * enters.
 */
using UnityEngine;

public class FlipTut : MonoBehaviour
{
	GameObject HoldtoFlip;
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.name !="frame")
		{
			return;
		}
		
		GameData.pressTutorial = 2;
		
		Time.timeScale = 0.01f;
		
		// GameObject.Find only returns active objects, so the parent must stay active while its
		// children start hidden.
		HoldtoFlip = GameObject.Find ("HoldToFlip");
		
		foreach(Transform obj in HoldtoFlip.transform)
		{
			obj.gameObject.SetActive(true);
		}
	}
}
