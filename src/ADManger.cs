using UnityEngine;
using GoogleMobileAds.Api;

public class ADManger : MonoBehaviour
{
    private static ADManger _inter;
    private static InterstitialAd m_interstitial;
    private static string androidInterstitialID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    //ios
    private static string iosInterstitialID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    /// <summary>
    /// The banner unit id handed to the cross-promotion SDK.
    /// </summary>
    public static string getAdmobBannerId
    {
        get { return "YOUR_ADMOB_BANNER_ID"; }
    }

    /// <summary>
    /// The first access creates a GameObject that persists across scene loads, as UMengManger's.
    /// </summary>
    public static ADManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.AddComponent<ADManger>();
                DontDestroyOnLoad(go);
                _inter = go.GetComponent<ADManger>();
            }
            return _inter;
        }
    }

    public void Init()
    {
        RequestInterstitial();
    }

    private static void RequestInterstitial()
    {
        string id = iosInterstitialID;
        if (Application.platform == RuntimePlatform.Android)
        {
            id = androidInterstitialID;
        }
        m_interstitial = new InterstitialAd(id);
        m_interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the loaded interstitial, if any, and loads the next one.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (m_interstitial != null && m_interstitial.IsLoaded())
        {
            m_interstitial.Show();
        }
        RequestInterstitial();
    }
}
