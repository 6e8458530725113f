/*
 * Runs banner and interstitial ads from two networks: AdMob through the AndroidAdMobController
 * singleton, and Cauly through AdPlugin, whose public callbacks are not called anywhere in this
 * class. Start keeps the component only in a scene with a StartScene-tagged object, then sets
 * Instance and calls Initialize. Initialize hooks the AdMob events and creates a hidden banner, so
 * every banner or interstitial call depends on it having run. Each interstitial source has a
 * level: 0 idle, 1 loading, 2 ready. Show counters decide which network serves the next banner or
 * load.
 */
using UnityEngine;
using SA.Services;

/// <summary>
/// Ad Manager.
/// </summary>
public class AdManager : MonoBehaviour {
    private const string CAULY_AD_ID = "CAULY_APP_CODE_PLACEHOLDER";

    // 배너 변경 시간
    private float delayBanner = 120f;		        				

    // 강제 초기광고 시각
    private const int INTERSTITIALINTERVAL = 1;

    // Banner
    private float bannerYSize = 0f;     // View에 따른 배너 사이즈

    // UnitId. 배너
    private const string MY_BANNERS_AD_UNIT_ID = "ADMOB_BANNER_AD_UNIT_ID_PLACEHOLDER";			

    // UnitId. 전면광고
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ADMOB_INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";		

    

		
    /// <summary>
    /// Set only after the StartScene check passes, so it keeps its previous value (null at first)
    /// when that check fails.
    /// </summary>
    public static AdManager Instance;
    public bool isCaulyLoaded = false;
    /// <summary>
    /// Null until Initialize creates it; ShowBanner and HideBanner dereference it.
    /// </summary>
    GoogleMobileAdBanner banner = null;

    /// <summary>
    /// 1 after a load request, 2 when the loaded event arrives, and 0 after open, close, failure or
    /// show.
    /// </summary>
    public int admobInterLevel = 0;
    public int caulyInterLevel = 0;
    public int nativeInterLevel = 0;

    // 운영시간 카운트
    int admobCount = 0;
    int caulyCount = 0;

    int admobInterCount = 0;
    int caulyInterCount = 0;
    int caulyNativeCount = 0;

    /// <summary>
    /// Weights used in NativeInterstitialAdFailed: a lower rate makes each show of that network
    /// count for more.
    /// </summary>
    int admobRate = 50;
    int caulyRate = 25;
    int nativeRate = 25;

    public AdType isShowBanner = AdType.None;

    int interstitialCount = 0;

    #region UnityFunc
    void Start()
    {
        // 예외처리 - 광고는 스타트씬에서만 붙도록
        if (GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            // Returns before Instance is set or Initialize runs.
            Destroy(gameObject);
            return;
        }

        Instance = this;

        Initialize();  
    }
		
    void OnDestroy()
    {
        AdPlugin.DestroyApp();

        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded -= OnInterstisialsLoaded;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened -= OnInterstisialsOpen;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed -= OnInterstisialsClosed;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLeftApplication -= OnInterstitialLeftApplication;
    }
    #endregion

    #region Initialize
    // 로컬 초기화
    void Initialize()
    {
        // 배너 Y사이즈
        if ((1f * Screen.width / Screen.height) < (5f / 3))
        {
            // Portrait 1080x1920 gives 1536000 / 1080 × 0.16666 ≈ 237.0.
            bannerYSize = 1f * (Screen.height * 800) / Screen.width * 0.16666f;
        }
        else
        {
            // Equals the formula at exactly 5:3 (800 × 3/5 = 480, × 0.16666), so the height is
            // continuous at the threshold.
            bannerYSize = 79.996796f;
        }

        // 캐울리전체초기화
        AdPlugin.InitializeAdMed (gameObject.name);
			
        // 배너 클릭시 팝업 여부, isBackKey
        AdPlugin.SetupBanner(CAULY_AD_ID, false, true);

        isCaulyLoaded = false;

        // Admob 배너 띄웅
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        // 전면 광고 초기화
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstisialsOpen;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstisialsClosed;

        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLeftApplication += OnInterstitialLeftApplication;

        banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);

        // 비활성화
        banner.ShowOnLoad = false;
			
       isShowBanner = AdType.None;
    }

    #endregion


    #region Event

    void OnInterstisialsLoaded()
    {
        admobInterLevel = 2;
    }

    void OnInterstisialsOpen()
    {
        admobInterLevel = 0;
    }

    void OnInterstisialsClosed()
    {
        admobInterLevel = 0;
    }

    void OnInterstitialFailedLoading()
    {
        admobInterLevel = 0;
    }

    void OnInterstitialLeftApplication()
    {
        
    }

    // Cauly
    public void BannerAdLoaded()
    {
        // ShowBanner never picks Cauly until this has been set.
        isCaulyLoaded = true;
    }

    public void BannerAdFailed()
    {
        
    }

    public void InterstitialAdLoaded()
    {
        caulyInterLevel = 2;
    }

    public void InterstitialAdFailed()
    {
        caulyInterLevel = 0;
            
        // A failed Cauly interstitial falls back to loading an AdMob one, unless one is ready.
        if (admobInterLevel == 2)
            return;
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
        admobInterLevel = 1;
    }

    public void InterstitialAdClosed()
    {
        caulyInterLevel = 0;
    }		

    public void NativeInterstitialAdLoaded()
    {
        nativeInterLevel = 2;
    }

    public void NativeInterstitialAdFailed()
    {
        nativeInterLevel = 0;

        // Integer division. With counts 2 and 1: 2×100/50 = 4 and 1×100/25 = 4, a tie, so AdMob
        // loads. With 3 and 1 it is 6 against 4, so Cauly loads.
        int admobWeighted = admobInterCount * 100 / admobRate;
        int caulyWeighted = caulyInterCount * 100 / caulyRate;
			
        if (admobWeighted <= caulyWeighted)
        {
            // 광고 로드
            SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
            admobInterLevel = 1;
        }
        else
        {
            AdPlugin.LoadInterstitial();
            caulyInterLevel = 1;
        }
    }

    public void NativeClose()
    {
    }
			

    #endregion

    void TestM(string msg)
    {
        // Test logic
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);								
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
			
        Debug.Log(msg);
    }

    #region Ad Method
    public enum AdType
    {
        None    = 0,
        Cauly   = 1,
        Admob    = 2,
    }

    /// <summary>
    /// 배너가 열려 있으면 배너 크기만큼 UI 하단 여백을 준다.
    /// </summary>
    /// <param name="isOpen"></param>
    public void BannerAddMarzine(bool isOpen = false)
    {
        // A closed banner resets the bottom margin to 0.
        AddMarzine(isOpen ? bannerYSize : 0);
    }

    /// <summary>
    /// 마린 소스
    /// </summary>
    void AddMarzine(float bannerSize)
    {
        // If no UIAnchor object exists, neither rect is changed.
        GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");
        if (anchor == null)
        {
            return;
        }

        RectTransform rt = anchor.transform as RectTransform;
        rt.offsetMin = new Vector2(rt.offsetMin.x, bannerSize);

        GameObject obj = GameObjectProvider.Instance.GetObject("jobInterview");
        if (obj == null)
        {
            return;
        }

        rt = obj.transform as RectTransform;
        rt.offsetMin = new Vector2(rt.offsetMin.x, bannerSize);
    }


    #region Admob ad
    void AdmobBanner()
    {
        // Hides the Cauly banner first so only one banner shows.
        AdPlugin.HideBanner();
        banner.Show();

        admobCount++;
        isShowBanner = AdType.Admob;
    }
    #endregion

    #region Cauly ad
    void CaulyBanner()
    {
        // 어드몹 배너 제거
        banner.Hide();

        // 캐울리 배너 보여줌
        AdPlugin.ShowBanner();

        caulyCount++;
        isShowBanner = AdType.Cauly;
    }
    #endregion		

    // 배너 부착
    void ShowBanner()
    {
        // Counts 0,0 show AdMob. After that, 1,0 shows Cauly if it has loaded, then 1,1 shows
        // AdMob again. Without a Cauly load, AdMob shows every time.
        if (admobCount > caulyCount && isCaulyLoaded)
        {
            CaulyBanner();

        }
        else
        {
            AdmobBanner();
        }
    }

    public void ShowTimeBanner()
    {
        ShowBanner();
    }
		

    // 배너 종류와 상관없이 전부 숨김
    public void HideBanner()
    {
        // Hides both networks, since either may be showing.
        isShowBanner = AdType.None;
        banner.Hide();
        AdPlugin.HideBanner();
    }

    #endregion



				
    #region Initialize Ad

    #region InitAd
    /// <summary>
    /// InitializeAd load
    /// </summary>
    public void LoadInitializeAd()
    {
        // Skips the call while an AdMob interstitial is loading or ready. The counter only
        // advances on calls that get past this check. With the interval at 1, every such call
        // loads; an interval of N would let one call in N through.
        if (admobInterLevel != 0)
            return;
        else if (interstitialCount++ % INTERSTITIALINTERVAL != 0)
            return;

        // 광고 로드
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
        admobInterLevel = 1;
    }
    #endregion

    #region ShowInitializeAd
    /// <summary>
    /// Initialize Show
    /// </summary>
    public void ShowInitializeAd()
    {
        // Priority is AdMob, then Cauly, then native. The native branch only counts and clears its
        // level. When nothing is ready, the call does nothing.
        if (admobInterLevel == 2)
        {
            admobInterCount++;
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
            admobInterLevel = 0;
        }
        else if (caulyInterLevel == 2)
        {
            caulyInterCount++;
            AdPlugin.ShowInterstitial();
            caulyInterLevel = 0;
        }
        else if (nativeInterLevel == 2)
        {
            caulyNativeCount++;
            nativeInterLevel = 0;
        }
    }
    #endregion

    #endregion
}
