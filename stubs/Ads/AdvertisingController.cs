// Stand-in for the game's ad and analytics service (its SDK wrapper is not in the repository).
// It answers as a device with no ad loaded; only a test's own assignment changes that.
using System;
using UnityEngine;

public class AdvertisingController
{
    public static AdvertisingController advertisingController = new AdvertisingController();

    /// <summary>Whether an ad is loaded and ready; none is.</summary>
    public bool adcCache = false;

    /// <summary>Set by a test to have InitPlayAds answer as a fully watched ad.</summary>
    public static bool completeAds = false;

    public void InitPlayAds(TypesAdvertisements type, Action onSuccess, Action onFail)
    {
        Action done = completeAds ? onSuccess : onFail;
        if (done != null)
        {
            done();
        }
    }

    public void PlayAds()
    {
        Debug.Log("Ads: PlayAds");
    }

    public void RecordEvents(string eventName, string key = "", string value = "")
    {
        Debug.Log("Ads: RecordEvents " + eventName + (key == "" ? "" : " " + key + "=" + value));
    }
}
