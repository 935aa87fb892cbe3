// Stand-in for the ads plug-in: shows no ad; it logs and keeps each request.
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdsImplement
{
    public static readonly GoogleMobileAdsImplement Instance = new GoogleMobileAdsImplement();

    public readonly List<string> requests = new List<string>();

    public void ShowBanner() { Request("ShowBanner"); }
    public void HideBanner() { Request("HideBanner"); }
    public void ShowInterstitial() { Request("ShowInterstitial"); }
    public void ShowHeyzApp() { Request("ShowHeyzApp"); }

    void Request(string ad)
    {
        requests.Add(ad);
        Debug.Log("Ad requested: " + ad);
    }
}
