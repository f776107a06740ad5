// Stand-in for the device's share sheet: nothing is posted; each share's title and link are
// recorded so they can be read back.
using System.Collections.Generic;

public static class SocialNetworks
{
	public static readonly List<string[]> shared = new List<string[]> ();

	public static void ShareURL (string title, string url)
	{
		shared.Add (new [] { title, url });
	}
}
