/*
 * When the player or either AI swimmer enters this trigger, the script sets that swimmer's
 * animator to state 3 and clears its move flag. It then starts two timed coroutines for that
 * swimmer. One sinks the swimmer and then raises it slowly. The other later sets backmove and
 * animator state 4. Update reads the sink and rise flags every frame, so each phase lasts exactly
 * as long as its coroutine keeps the flag set.
 */
using System.Collections;
using UnityEngine;

public class dive1 : MonoBehaviour
{
	public bool down;

	public Animator anim;

	public bool Ascending;

	public bool down1;

	public bool AscendingAiFirst;

	public bool down2;

	public bool AscendingAiSecond;

	public GameObject Player;

	public GameObject AiFirst;

	public GameObject AiSecond;

	private void Start()
	{
		// Only the player's Animator is cached here; the AI animators are fetched with
		// GetComponent each time they are used.
		anim = Player.GetComponent<Animator>();
	}

	private IEnumerator DiveRoutine()
	{
		// After 1 s, the swimmer sinks at 3 units/s for 0.4 s (about 1.2 units), then rises at
		// 0.75 units/s for 1.8 s (about 1.35 units), finishing at 3.2 s.
		yield return new WaitForSeconds(1f);
		down = true;
		yield return new WaitForSeconds(0.4f);
		down = false;
		Ascending = true;
		yield return new WaitForSeconds(1.8f);
		Ascending = false;
	}

	private IEnumerator DiveRoutineAiFirst()
	{
		yield return new WaitForSeconds(1f);
		down1 = true;
		yield return new WaitForSeconds(0.4f);
		down1 = false;
		AscendingAiFirst = true;
		yield return new WaitForSeconds(1.8f);
		AscendingAiFirst = false;
	}

	private IEnumerator DiveRoutineAiSecond()
	{
		yield return new WaitForSeconds(1f);
		down2 = true;
		yield return new WaitForSeconds(0.4f);
		down2 = false;
		AscendingAiSecond = true;
		yield return new WaitForSeconds(1.8f);
		AscendingAiSecond = false;
	}

	private IEnumerator BackstrokeRoutine()
	{
		// Runs alongside DiveRoutine: backmove turns on at 1 s, as sinking begins, and state 4 is
		// set at 3.3 s, just after rising stops.
		yield return new WaitForSeconds(1f);
		Player.GetComponent<swim_back>().backmove = true;
		yield return new WaitForSeconds(2.3f);
		anim.SetInteger("swim", 4);
	}

	private IEnumerator BackstrokeRoutineAiFirst()
	{
		yield return new WaitForSeconds(1f);
		AiFirst.GetComponent<AiAnimation_back>().backmove = true;
		yield return new WaitForSeconds(2.3f);
		AiFirst.GetComponent<Animator>().SetInteger("ai", 4);
	}

	private IEnumerator BackstrokeRoutineAiSecond()
	{
		yield return new WaitForSeconds(1f);
		AiSecond.GetComponent<AiAnimation_back1>().backmove = true;
		yield return new WaitForSeconds(2.3f);
		AiSecond.GetComponent<Animator>().SetInteger("ai", 4);
	}

	private void Update()
	{
		if (down)
		{
			// Movement is scaled by deltaTime, so the distance covered depends on how long a flag
			// stays set, not on the frame rate.
			Player.transform.Translate(Vector3.down * Time.deltaTime * 3f);
		}
		if (down1)
		{
			AiFirst.transform.Translate(Vector3.down * Time.deltaTime * 3f);
		}
		if (down2)
		{
			AiSecond.transform.Translate(Vector3.down * Time.deltaTime * 3f);
		}
		if (Ascending)
		{
			Player.transform.Translate(Vector3.up * Time.deltaTime * 0.75f);
		}
		if (AscendingAiFirst)
		{
			AiFirst.transform.Translate(Vector3.up * Time.deltaTime * 0.75f);
		}
		if (AscendingAiSecond)
		{
			AiSecond.transform.Translate(Vector3.up * Time.deltaTime * 0.75f);
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		// Each tag is checked on its own, so every entry of a matching collider starts a new pair
		// of coroutines.
		if (col.gameObject.tag == "Player")
		{
			// Only the player's entry sets this static flag.
			finish_backstk1.TurnDone = true;
			anim.SetInteger("swim", 3);
			Player.GetComponent<swim_back>().move = false;
			StartCoroutine(BackstrokeRoutine());
			StartCoroutine(DiveRoutine());
		}
		if (col.gameObject.tag == "ai1")
		{
			AiFirst.GetComponent<Animator>().SetInteger("ai", 3);
			AiFirst.GetComponent<AiAnimation_back>().move = false;
			StartCoroutine(BackstrokeRoutineAiFirst());
			StartCoroutine(DiveRoutineAiFirst());
		}
		if (col.gameObject.tag == "ai2")
		{
			AiSecond.GetComponent<Animator>().SetInteger("ai", 3);
			AiSecond.GetComponent<AiAnimation_back1>().move = false;
			StartCoroutine(BackstrokeRoutineAiSecond());
			StartCoroutine(DiveRoutineAiSecond());
		}
	}
}
