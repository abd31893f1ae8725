using UnityEngine;

/// <summary>
/// The front-stroke turn: the player touching the wall opens the finish and swims back to it.
/// </summary>
public class dive : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			finish_frntstk.TurnDone = true;
			finish_frntstk1.TurnDone = true;
			col.gameObject.GetComponent<swim_frnt>().move = false;
			col.gameObject.GetComponent<swim_frnt>().backmove = true;
		}
	}
}
