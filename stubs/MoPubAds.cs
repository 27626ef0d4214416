// Stand-in for the MoPub ad service, which is not rebuilt here: each call is printed and kept in
// asked. It answers unpaid: nothing here sets the remove-ads flag.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { Top }

public static class MoPubAds {
	public const string _RemoveAdPrefs = "RemoveAds";
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnSelectionId = "interstitialOnSelection";
	public const string _interstitialOnGpEndId = "interstitialOnGpEnd";
	public static readonly List<string> asked = new List<string>();

	static void Ask(string call) {
		asked.Add(call);
		Debug.Log("ads: " + call);
	}

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Ask("initBanner " + adUnitId + " " + position); }
	public static void loadAd(string adUnitId) { Ask("loadAd " + adUnitId); }
	public static void showAd(string adUnitId) { Ask("showAd " + adUnitId); }
	public static void showBanner() { Ask("showBanner"); }
	public static void hideBanner() { Ask("hideBanner"); }
}
