// Stand-in for the AdMob plug-in: no network and no ad shown; an interstitial request is reported.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;

    public void LoadInterstitialAd() => Debug.Log("AdMob: interstitial requested (no ad shown here)");
}
