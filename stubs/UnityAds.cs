// Stand-in for the Unity Ads helper (not the real ad service): it logs what it is asked.
using UnityEngine;

public static class UnityAdsHelper
{
    public static void ShowAd(string zoneId, bool pauseGame) => Debug.Log("UnityAds ShowAd " + zoneId + " pauseGame " + pauseGame);
}
