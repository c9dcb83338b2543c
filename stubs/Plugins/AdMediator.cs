// Stand-in for the ad mediation plug-in: counts and logs each interstitial request, shows no ad and
// reaches no ad service.
using UnityEngine;

public static class AdMediator {
	public static int interstitialRequests;

	public static void showInterstitial() {
		interstitialRequests++;
		Debug.Log("AdMediator: interstitial requested");
	}
}
