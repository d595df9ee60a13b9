// Stand-in for the Chartboost SDK's Chartboost class: logs and records each call, shows no ad.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class Chartboost
    {
        public static List<string> Calls = new List<string>();

        public static void showInterstitial(CBLocation location)
        {
            Record("showInterstitial " + location);
        }

        static void Record(string call)
        {
            Calls.Add(call);
            UnityEngine.Debug.Log("Chartboost." + call);
        }
    }
}
