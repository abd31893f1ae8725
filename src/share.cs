using UnityEngine;
using Facebook;

/// <summary>
/// Facebook sharing for the win screens: FBLogin asks to log the player in with the permission to
/// publish, and Brag posts the player's win to the feed.
/// </summary>
public class share : MonoBehaviour {

	public void FBLogin()
	{
		FB.Login("publish_actions");
	}

	public void Brag()
	{
		FB.Feed("I won the swimming race!", "I finished first in " + Application.loadedLevelName + ".");
	}
}
