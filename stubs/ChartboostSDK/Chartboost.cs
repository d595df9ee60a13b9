// Stand-in for the Chartboost SDK's Chartboost class: logs each call, shows no ad.
namespace ChartboostSDK
{
    public class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Record("showInterstitial " + location);
        }

        static void Record(string call)
        {
            UnityEngine.Debug.Log("Chartboost." + call);
        }
    }
}
