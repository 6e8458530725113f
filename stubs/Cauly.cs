// Stand-in for the Cauly ad plug-in (not the real ad service): it logs what it is asked and sends
// its callbacks by SendMessage to the object named in InitializeAdMed on a later frame step.
using UnityEngine;

public static class AdPlugin
{
    static string receiver;

    static void Callback(string message) => Engine.Later(() =>
    {
        GameObject obj = GameObject.Find(receiver);
        if (obj != null) obj.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    });

    public static void InitializeAdMed(string receiverName)
    {
        receiver = receiverName;
        Debug.Log("Cauly InitializeAdMed " + receiverName);
    }

    public static void SetupBanner(string appCode, bool popupOnClick, bool isBackKey)
    {
        Debug.Log("Cauly SetupBanner " + appCode);
        Callback("BannerAdLoaded");
    }

    public static void ShowBanner() => Debug.Log("Cauly ShowBanner");
    public static void HideBanner() => Debug.Log("Cauly HideBanner");

    public static void LoadInterstitial()
    {
        Debug.Log("Cauly LoadInterstitial");
        Callback("InterstitialAdLoaded");
    }

    public static void ShowInterstitial()
    {
        Debug.Log("Cauly ShowInterstitial");
        Callback("InterstitialAdClosed");
    }

    public static void DestroyApp() => Debug.Log("Cauly DestroyApp");
}
