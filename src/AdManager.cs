/*
 * Wraps Unity Ads: checks readiness and shows an ad with a callback.
 */
using System;
using UnityEngine.Advertisements;

public class AdManager : Singleton<AdManager> {
    public bool IsReady() => Advertisement.IsReady();

    public void ShowAd(Action onWatched) => Advertisement.Show(onWatched);
}
