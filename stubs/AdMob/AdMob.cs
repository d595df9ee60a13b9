// Stand-in for the Google Mobile Ads Unity plugin (namespace GoogleMobileAds.Api): only the members
// that ADManger calls. Each call is logged through UnityEngine.Debug.Log; no ad is loaded from anywhere or shown.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private bool m_loaded;

        public InterstitialAd(string adUnitId)
        {
            Record("InterstitialAd(" + adUnitId + ")");
        }

        public void LoadAd(AdRequest request)
        {
            Record("LoadAd");
            m_loaded = true;
        }

        public bool IsLoaded()
        {
            Record("IsLoaded");
            return m_loaded;
        }

        public void Show()
        {
            Record("Show");
            m_loaded = false;
        }

        private static void Record(string call)
        {
            UnityEngine.Debug.Log("AdMob: " + call);
        }
    }
}
