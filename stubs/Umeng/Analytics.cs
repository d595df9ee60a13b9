// Stand-in for the Umeng analytics SDK's Analytics class: logs and records each call, sends nothing.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static List<string> Calls = new List<string>();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Record("SetLogEnabled " + value);
        }

        static void Record(string call)
        {
            Calls.Add(call);
            UnityEngine.Debug.Log("Umeng.Analytics." + call);
        }
    }
}
