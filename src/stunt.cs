using UnityEngine;

/// <summary>
/// The stunt trigger: the player reaching it lands the stunt, which finish_stunt counts as a win.
/// </summary>
public class stunt : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			finish_stunt.StuntOutcome = 1;
		}
	}
}
