// Stand-in for the Android AdMob plug-in (not the real ad service): it logs what it is asked,
// and its interstitial events come on a later frame step.
using System;
using UnityEngine;

namespace SA.Services
{
    // Made on first use on a GameObject of its own; the same one after, until that object is gone.
    public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }
    }

    public enum GADBannerSize { SMART_BANNER }

    public class GoogleMobileAdBanner
    {
        public bool ShowOnLoad = true;
        public void Show() => Debug.Log("AdMob banner Show");
        public void Hide() => Debug.Log("AdMob banner Hide");
    }

    public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
    {
        public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed, OnInterstitialFailedLoading, OnInterstitialLeftApplication;

        public void Init(string bannerUnitId) => Debug.Log("AdMob Init " + bannerUnitId);
        public void SetInterstisialsUnitID(string id) => Debug.Log("AdMob SetInterstisialsUnitID " + id);

        public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
        {
            Debug.Log("AdMob CreateAdBanner " + anchor + " " + size);
            return new GoogleMobileAdBanner();
        }

        public void LoadInterstitialAd()
        {
            Debug.Log("AdMob LoadInterstitialAd");
            Engine.Later(() => OnInterstitialLoaded?.Invoke());
        }

        public void ShowInterstitialAd()
        {
            Debug.Log("AdMob ShowInterstitialAd");
            Engine.Later(() =>
            {
                OnInterstitialOpened?.Invoke();
                Engine.Later(() => OnInterstitialClosed?.Invoke());
            });
        }
    }
}
