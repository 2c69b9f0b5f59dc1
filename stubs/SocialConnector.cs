// Stand-in for the SocialConnector share plugin: prints what the phone's share sheet would share.
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string imagePath)
		{
			Debug.Log("[share] " + text + " " + url + " (image: " + imagePath + ")");
		}
	}
}
