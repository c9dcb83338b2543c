// Stand-in for the analytics plug-in: keeps and logs each screen name, sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 {
	public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
	public readonly List<string> screens = new List<string>();

	public void LogScreen(string title) {
		screens.Add(title);
		Debug.Log("Analytics screen: " + title);
	}
}
