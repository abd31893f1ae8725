// Stand-in for the Facebook SDK's FB class (a sign-in and sharing service that can't be had here):
// Login signs the player in at once, and Feed keeps each post in Posts for the example and tests.
using System.Collections.Generic;

namespace Facebook
{
	public static class FB
	{
		public static bool IsLoggedIn { get; internal set; }
		public static readonly List<string> Posts = new List<string>();

		public static void Login(string scope)
		{
			IsLoggedIn = true;
		}

		public static void Feed(string linkName, string linkDescription)
		{
			Posts.Add(linkName + " " + linkDescription);
		}
	}
}
