// Stand-in for the banner ad service: no banner is shown, each call only says what would be.
using UnityEngine;

public class AdMobBanner : MonoBehaviour {

    public void ShowBanner() {
        Debug.Log("[ads] banner would be shown");
    }

    public void HideBanner() {
        Debug.Log("[ads] banner hidden");
    }
}
