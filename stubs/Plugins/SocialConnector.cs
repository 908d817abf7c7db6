// Stand-in for the SocialConnector plugin (anchan828, social sharing): records the share, opens nothing.
using System.Collections.Generic;

public class SocialConnector
{
	public static readonly List<string> calls = new List<string>();

	public static void Share(string text, string url, string textureUrl)
	{
		calls.Add("Share(" + text + ", " + url + ", " + textureUrl + ")");
	}
}
