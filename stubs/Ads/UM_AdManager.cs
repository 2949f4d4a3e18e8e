// Stand-in for the ad service's manager: no ad is shown, each call only says what would be.
using UnityEngine;

public static class UM_AdManager {

    public static void Init() {
        Debug.Log("[ads] UM_AdManager.Init");
    }

    public static void LoadInterstitialAd() {
        Debug.Log("[ads] interstitial loaded");
    }

    public static void ShowInterstitialAd() {
        Debug.Log("[ads] interstitial would be shown");
    }
}
