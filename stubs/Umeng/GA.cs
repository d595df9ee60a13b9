// Stand-in for the Umeng game analytics SDK's GA class: logs each call, sends nothing.
namespace Umeng
{
    public class GA
    {
        public static void StartLevel(string level)
        {
            UnityEngine.Debug.Log("Umeng.GA.StartLevel " + level);
        }
    }
}
