using UnityEngine;

public class closeThis : MonoBehaviour
{
	private void closeit()
	{
			var new_scale = new Vector3(0, 0, 0);

			transform.localScale = new_scale;
	}
}
