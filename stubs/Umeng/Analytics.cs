// Stand-in for the Umeng analytics SDK's Analytics class: logs each call, sends nothing.
namespace Umeng
{
    public class Analytics
    {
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
            UnityEngine.Debug.Log("Umeng.Analytics." + call);
        }
    }
}
