using UnityEngine;

/// <summary>
/// The player's swimmer in the backstroke level: it swims forward on its first length while move is
/// set, and back to the finish while backmove is set. The other swimmers move the same way.
/// </summary>
public class swim_back : MonoBehaviour {

	public bool move=true;
	public bool backmove;

	void Update () {
		if(move)
		{
			transform.Translate(Vector3.forward * Time.deltaTime * 2f);
		}
		if(backmove)
		{
			transform.Translate(Vector3.back * Time.deltaTime * 2f);
		}
	}
}
