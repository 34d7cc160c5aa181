/*
 * Forwards blip and startRace to levelLoad's counterSound and startTimming.
 */
using UnityEngine;

public class counter : MonoBehaviour
{
public levelLoad mainScript; 


private void blip ()
{
	mainScript.counterSound();
}
 
private void startRace ()
{
	mainScript.startTimming();
}
}
