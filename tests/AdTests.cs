/*
 * Drives the ad manager through its on-screen test panel and through direct calls. The tests check
 * banner alternation between AdMob and Cauly, the margin a banner adds to the UI, interstitial
 * load levels and fallbacks, the reward video, and self-removal outside the start scene.
 * StartScene puts the manager, panel and provider on one StartScene-tagged object, adds a
 * UIAnchor-tagged anchor and a jobInterview transform for the margin to move, and runs two frames.
 * Results are read from the manager's fields, the panel's labels and the shared Log.
 */
using UnityEngine;
using Xunit;

public class AdTests : EngineTest
{
    /// <summary>
    /// Set by StartScene; each test calls it first, except the lone-manager test.
    /// </summary>
    AdManager ad;
    RectTransform anchor, jobInterview;

    // The start scene: AdManager, the test panel and GameObjectProvider on the StartScene object.
    void StartScene()
    {
        GameObject obj = Inactive("AdScene", "StartScene");
        obj.AddComponent<GameObjectProvider>();
        ad = obj.AddComponent<AdManager>();
        obj.AddComponent<AdTestButton>();
        obj.SetActive(true);
        // The two RectTransforms whose offsetMin.y the margin test expects to rise: one is found
        // by its UIAnchor tag, the other is named jobInterview.
        anchor = new GameObject("anchor") { tag = "UIAnchor" }.AddComponent<RectTransform>();
        jobInterview = new GameObject("jobInterview").AddComponent<RectTransform>();
        // After these two frames startup has finished and isCaulyLoaded reads true, as the first
        // test asserts.
        Frames(2);
    }

    static void Click(string text)
    {
        // The quarter-second step after a click lets the panel redraw, so GUI.labels reflects the
        // new state.
        GUI.Click(text);
        Engine.Step(0.25f);
    }

    [Fact]
    public void ShowAlternatesAdMobAndCaulyOnceCaulyLoadedAndHideClearsBoth()
    {
        StartScene();
        Assert.True(ad.isCaulyLoaded);
        // Once Cauly is loaded, each Show switches network: Admob, then Cauly (logged), then Admob
        // again. Hide sets None and the label shows it.
        Click("Show");
        Assert.Equal(AdManager.AdType.Admob, ad.isShowBanner);
        Click("Show");
        Assert.Equal(AdManager.AdType.Cauly, ad.isShowBanner);
        Assert.Contains("Cauly ShowBanner", Log);
        Click("Show");
        Assert.Equal(AdManager.AdType.Admob, ad.isShowBanner);
        Click("hide");
        Assert.Equal(AdManager.AdType.None, ad.isShowBanner);
        Assert.Contains("BannerType : None", GUI.labels);
    }

    [Fact]
    public void BannerStaysAdMobUntilCaulyLoads()
    {
        StartScene();
        // With Cauly marked not loaded, two timed calls in a row both stay on Admob and Cauly is
        // never shown.
        ad.isCaulyLoaded = false;
        ad.ShowTimeBanner();
        ad.ShowTimeBanner();
        Assert.Equal(AdManager.AdType.Admob, ad.isShowBanner);
        Assert.DoesNotContain("Cauly ShowBanner", Log);
    }

    [Theory]
    [InlineData(1280, 720, 79.996796f)]
    [InlineData(800, 600, 99.996f)]
    public void BannerMarginLiftsTheUIByTheBannerHeight(int width, int height, float bannerHeight)
    {
        Screen.width = width;
        Screen.height = height;
        StartScene();
        ad.BannerAddMarzine(true);
        Assert.Equal(bannerHeight, anchor.offsetMin.y, 0.001);
        Assert.Equal(bannerHeight, jobInterview.offsetMin.y, 0.001);
        ad.BannerAddMarzine(false);
        Assert.Equal(0, anchor.offsetMin.y);
        Assert.Equal(0, jobInterview.offsetMin.y);
        // Screen values are shared static state, so the default size is put back for later tests.
        Screen.width = 1280;
        Screen.height = 720;
    }

    [Fact]
    public void InterstitialLoadsOnALaterFrameShowsAndShowsNothingWhenNoneLoaded()
    {
        StartScene();
        // Load sets the level to 1, the next step reaches 2 (loaded), and Show returns it to 0. A
        // second Show at level 0 shows nothing, so exactly one show line is logged.
        Click("Load InterstitialAd");
        Assert.Contains("InterLevel : 1", GUI.labels);
        Engine.Step(0.25f);
        Assert.Contains("InterLevel : 2", GUI.labels);
        Click("Show InterstitialAd");
        Assert.Contains("InterLevel : 0", GUI.labels);
        Click("Show InterstitialAd");
        Assert.Single(Log.Split('\n'), l => l.StartsWith("AdMob ShowInterstitialAd"));
    }

    [Fact]
    public void FailedCaulyInterstitialFallsBackToAdMob()
    {
        StartScene();
        // A Cauly interstitial failing at level 1 drops Cauly to 0 and starts an AdMob load at
        // level 1.
        ad.caulyInterLevel = 1;
        ad.gameObject.SendMessage("InterstitialAdFailed");
        Assert.Equal(0, ad.caulyInterLevel);
        Assert.Equal(1, ad.admobInterLevel);
        Assert.Contains("AdMob LoadInterstitialAd", Log);
    }

    [Fact]
    public void FailedNativeInterstitialLoadsTheNetworkShownLessAndShowPrefersAdMob()
    {
        StartScene();
        // The first native failure loads AdMob. After a show, a second failure loads Cauly
        // instead, at level 1 and then 2 after a frame. With native at 2, ShowInitializeAd then
        // shows the Cauly interstitial, resets Cauly to 0 and leaves native at 2.
        ad.gameObject.SendMessage("NativeInterstitialAdFailed");
        Assert.Equal(1, ad.admobInterLevel);
        Frames(1);
        ad.ShowInitializeAd();
        ad.gameObject.SendMessage("NativeInterstitialAdFailed");
        Assert.Equal(1, ad.caulyInterLevel);
        Frames(1);
        Assert.Equal(2, ad.caulyInterLevel);
        ad.nativeInterLevel = 2;
        ad.ShowInitializeAd();
        Assert.Equal(0, ad.caulyInterLevel);
        Assert.Equal(2, ad.nativeInterLevel);
        Assert.Contains("Cauly ShowInterstitial", Log);
    }

    [Fact]
    public void UnityAdButtonShowsTheRewardVideo()
    {
        StartScene();
        Click("UnityAd");
        Assert.Contains("UnityAds ShowAd reward pauseGame True", Log);
    }

    [Fact]
    public void PanelDrawsFiveButtonsAndTheLiveState()
    {
        StartScene();
        // The panel draws exactly these five buttons in this order, and three labels with the live
        // banner type, Cauly load state and interstitial level.
        Assert.Equal(new[] { "Show", "hide", "Load InterstitialAd", "Show InterstitialAd", "UnityAd" }, GUI.buttons);
        Assert.Equal(new[] { "BannerType : None", "isCaulyLoaded : True", "InterLevel : 0" }, GUI.labels);
    }

    [Fact]
    public void AdManagerOutsideTheStartSceneRemovesItself()
    {
        // An untagged object is outside the start scene. After one frame the component is gone
        // (Unity's == null), Cauly DestroyApp is logged and AdMob is never initialised.
        AdManager lone = Make<AdManager>();
        Frames(1);
        Assert.True(lone == null);
        Assert.Contains("Cauly DestroyApp", Log);
        Assert.DoesNotContain("AdMob Init", Log);
    }
}
