/*
 * Any collider entering logs HitMe and freezes game time.
 */
using UnityEngine;

public class hitMe : MonoBehaviour
{

	void OnTriggerEnter (Collider c)
	{
		print ("HitMe");
		Time.timeScale = 0.0f;
	}
}
