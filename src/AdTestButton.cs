/*
 * Draws an IMGUI test panel on every OnGUI pass. Its buttons call AdManager.Instance banner and
 * interstitial methods and a Unity Ads reward ad, and its labels show the current banner type, the
 * Cauly flag and the AdMob level. It needs AdManager.Instance to be set.
 */
using UnityEngine;

public class AdTestButton : MonoBehaviour {

	private Rect rect = new Rect();

	void OnGUI()
	{
		rect.x = 20f;
		// Integer division, so the top is whole pixels.
		rect.y = Screen.height / 10;
		rect.width = Screen.width * 0.3f;
		rect.height = (Screen.height * 0.1f) * 2 / 3;

		if (GUI.Button(rect, "Show"))
		{
			AdManager.Instance.ShowTimeBanner();
		}
		
		// Each control sits 10 px below the previous one; the labels are spaced 15 px apart.
		rect.y = rect.y + rect.height + 10f;
		if (GUI.Button(rect, "hide"))
		{
			AdManager.Instance.HideBanner();
		}
		
		rect.y = rect.y + rect.height + 10f;
		if (GUI.Button(rect, "Load InterstitialAd"))
		{
			AdManager.Instance.LoadInitializeAd();
		}
		
		rect.y = rect.y + rect.height + 10f;
		if (GUI.Button(rect, "Show InterstitialAd"))
		{
			AdManager.Instance.ShowInitializeAd();
		}
		
		rect.y = rect.y + rect.height + 10f;
		if (GUI.Button(rect, "UnityAd"))
		{
			UnityAdsHelper.ShowAd("reward", true);
		}

		rect.y = rect.y + rect.height + 10f;
		GUI.Label(rect, "BannerType : " + AdManager.Instance.isShowBanner);
		rect.y = rect.y + 15f;
		GUI.Label(rect, "isCaulyLoaded : " + AdManager.Instance.isCaulyLoaded);
		rect.y = rect.y + 15f;
		GUI.Label(rect, "InterLevel : " + AdManager.Instance.admobInterLevel );
	}
}
