// Stand-in for the game's interstitial ad service: no ad network here, so showing an ad prints it.
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    public static AdsHandler Instance;

    void Awake() { Instance = this; }

    public void LoadAd() { Debug.Log("Ads: an interstitial was shown"); }
}
