// Stands in for the AdMob ad plug-in. No ad service is reached: each call prints a line, and no ad
// is shown or loaded, so InterstitialLoaded is never raised.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {

	public enum AdSize { SMART_BANNER }

	public static event Action InterstitialLoaded;

	public void CreateBanner (string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice) {
		Debug.Log("AdMob: CreateBanner " + adSize + " (no ad service here)");
	}

	public void RequestAd () {
		Debug.Log("AdMob: RequestAd (no ad service here)");
	}

	public void RequestInterstitial () {
		Debug.Log("AdMob: RequestInterstitial (no ad service here)");
	}

	public void ShowInterstitial () {
		Debug.Log("AdMob: ShowInterstitial (no ad service here)");
	}
}
