// Stand-ins for the ad plug-in (AdMobPluginControl) and Google Analytics, not the services: no
// network is reached; the banner is a flag and each logged screen is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public class AdMobPluginControl : MonoBehaviour
{
	public bool bannerShown = true;
	public void stopAds() { bannerShown = false; }
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	public List<string> screens = new List<string>();

	void Awake() { instance = this; }

	public void LogScreen(string title)
	{
		screens.Add(title);
		System.Console.WriteLine("Analytics screen: " + title);
	}
}
