// Stand-in for the SocialConnector share plug-in: no share sheet; reports what would be shared.
using UnityEngine;

public class SocialConnector {
	public static void Share(string text, string url, string textureUrl) {
		EngineHost.Report("share", "text=" + text + " url=" + url + " image=" + textureUrl);
	}
}
