// Stand-in for the Umeng game analytics SDK's GA class: logs and records each call, sends nothing.
using System.Collections.Generic;

namespace Umeng
{
    public class GA
    {
        public static List<string> Calls = new List<string>();

        public static void StartLevel(string level)
        {
            Calls.Add("StartLevel " + level);
            UnityEngine.Debug.Log("Umeng.GA.StartLevel " + level);
        }
    }
}
