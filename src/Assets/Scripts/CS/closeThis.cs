/*
 * Hides its object by scaling the transform to zero.
 */
using UnityEngine;

public class closeThis : MonoBehaviour
{
	private void closeit()
	{
			transform.localScale = new Vector3(0, 0, 0);
	}
}
