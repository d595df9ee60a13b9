/*
 * Lazily created, scene-persistent analytics starter. The inter getter builds a GameObject with
 * this component and marks it DontDestroyOnLoad. Init uses the Android key with the Google Play
 * channel on Android and the iOS key with App Store elsewhere, then starts the session with
 * logging on and a "Start" level event.
 */
using UnityEngine;

public class UMengManger : MonoBehaviour
{
    private static UMengManger _inter;
	private string androidID="YOUR_UMENG_ANDROID_APPKEY";

	//ios
	private string iosID="YOUR_UMENG_IOS_APPKEY";
    public static UMengManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.AddComponent<UMengManger>();
                DontDestroyOnLoad(go);
                _inter = go.GetComponent<UMengManger>();
            }
            return _inter;
        }
    }

	public void Init()
	{	string UUID=iosID;
		string channel="App Store";
		if(Application.platform == RuntimePlatform.Android)
		{
			UUID=androidID;
			channel="Google Play";
		}


		Umeng.Analytics.StartWithAppKeyAndChannelId(UUID,channel);
		Umeng.Analytics.SetLogEnabled(true);
		Umeng.GA.StartLevel("Start");
	}

	void Update () {
	
	}
}
