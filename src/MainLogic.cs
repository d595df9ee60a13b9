/*
 * Sets up each load of the game scene. Awake queues the native cross-promotion setup once per
 * process and runs a one-time level-star migration. Start initialises the ad and analytics
 * managers on its first run and shows interstitials on later runs, then opens the menu or the
 * shop. Static flags survive scene reloads, which is what separates the first run from later ones.
 * InitFirst writes new-player defaults to PlayerPrefs when FirstOpen is unset, and Update turns
 * Home and F1 to F12 into save-editing shortcuts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleSQL;
public class MainLogic : MonoBehaviour
{
	/// <summary>
	/// Static, so it survives scene reloads: false until the first Start in the process has
	/// initialised the ad and analytics managers.
	/// </summary>
	private static bool m_start = false;
	/// <summary>
	/// Set by the second Start in a process, so the same-day ad check runs at most once per
	/// process.
	/// </summary>
	private static bool m_start1 = false;
    public UILabel m_sqllabel;

    private int mYear;
    private int mMonth;
    private int mDay;

    /// <summary>
    /// Start opens the menu while this is true and then clears it, so later Starts open the shop.
    /// </summary>
    public static bool m_first = true;
    /// <summary>
    /// Guards AwakeAD so the native cross-promotion setup is queued once per process.
    /// </summary>
    public static bool m_firstopen = true;
    
    

    /// <summary>
    /// Statements split from m_sqllabel's text by FormatSqlString and sent by UpdateSql.
    /// </summary>
    private List<string> m_sqllist = new List<string>();
    public GUIText m_debug;
    private void Awake()
    {
        AwakeAD();

        CheckChangeLevel();
        List<DB_DayRefresh> lstDayRefresh = DatabaseManager.Instance.GetDayRefresh();
    }
    float d_y;
	float new_y;
	float old_y;
    void Start()
    {


        if (!m_start)
        {
            InitInterface();
            m_start = true;
        }
        else
        {
            // Every Start after the first shows an interstitial; on the second Start only, a
            // further ad is scheduled when the stored ad date is not today.
            ADManger.ShowInterstitial();
            if (!m_start1)
            {
                m_start1 = true;
                if (!CheckSameDay())
                {
                    // Invoke calls by name after 0.2 seconds, so ShowAd must keep this exact name.
                    Invoke("ShowAd",0.2f);
                }
            }
        }




        // Runs before either window opens, so a fresh install has its defaults written first.
        CheckFirst();
        if (m_first)
        {
            UIMenu.Instance.Show();
            m_first = false;
        }
        else
        {
            UIShop.Instance.Show();
        }

       
    }

	void AwakeAD()
	{
		if(!m_firstopen)
		{
			return;
		}

		// The current activity is fetched through UnityPlayer.currentActivity, and the native
		// calls below are queued to run on its UI thread.
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject UnityActivity = UnityPlayerClass.GetStatic <AndroidJavaObject > ("currentActivity");

		AndroidJavaClass LogEx = new AndroidJavaClass("com.veldalio.crosspromotion.LogEx");
		UnityActivity.Call ("runOnUiThread", new AndroidJavaRunnable(() => {
		
			LogEx.CallStatic("setDebug", false);
			
			
			
			AndroidJavaClass ZYCrossPromotion = new AndroidJavaClass("com.veldalio.crosspromotion.ZYCrossPromotion");
			// Context and default banner id are set before init; the exit and pop-up content is
			// requested after it.
			ZYCrossPromotion.CallStatic("setCurrentContext", UnityActivity);
			ZYCrossPromotion.CallStatic("setDefaultBannerAdId", ADManger.getAdmobBannerId);
			ZYCrossPromotion.CallStatic("init"); 		            
			
			ZYCrossPromotion.CallStatic("requestExitCP");
			ZYCrossPromotion.CallStatic("requestNewPopWindow");		
		})
		);

		m_firstopen = false;
	}

	#region SQL
	/// <summary>
	/// Runs the label's SQL once: the label's GameObject name is the PlayerPrefs key, set to 1
	/// after the statements are sent.
	/// </summary>
	void CheckUpdate()
	{
		string guid = m_sqllabel.name;
		if(PlayerPrefs.GetInt(guid)==0)
		{
			Debug.Log("UpdateSql:" + guid);
			FormatSqlString();
			UpdateSql();
			PlayerPrefs.SetInt(guid,1);
		}
	}

	void UpdateSql()
	{
		foreach(string item in m_sqllist)
		{
			if(item.Length>0)
			{
					DatabaseManager.Instance.UpdateSql(item);
			}
		}
	}

	/// <summary>
	/// Splits and consumes the label text. Each ';' is taken to be followed by one separator
	/// character, which is dropped. Example: "A; B; C" gives "A", "B", then "C" once no ';'
	/// remains; a ';' at the very end leaves an empty rest. Text with no ';' adds nothing.
	/// </summary>
	void FormatSqlString()
	{
		while(m_sqllabel.text.IndexOf(";")>0)
		{
			int idx = m_sqllabel.text.IndexOf(";");
			string sql = m_sqllabel.text.Substring(0,idx);
			m_sqllist.Add(sql);
			m_sqllabel.text = m_sqllabel.text.Substring(Mathf.Min(idx+2,m_sqllabel.text.Length));
			if(m_sqllabel.text.IndexOf(";")<=0)
			{
				m_sqllist.Add(m_sqllabel.text);
			}
		}
	}
	#endregion
	
	void ShowAd()
	{
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		Debug.Log("Same");
	}

	void SetTime()
	{
		PlayerPrefs.SetInt("AdYear",System.DateTime.Now.Year);
		PlayerPrefs.SetInt("AdMonth",System.DateTime.Now.Month);
		PlayerPrefs.SetInt("AdDay",System.DateTime.Now.Day);
	}

	void GetTime()
	{
		mYear = PlayerPrefs.GetInt("AdYear",0);
		mMonth = PlayerPrefs.GetInt("AdMonth",0);
		mDay = PlayerPrefs.GetInt("AdDay",0);
	}

	bool CheckSameDay()
	{
		// The stored date is read, then overwritten with today, so the result compares with the
		// previous call; the first call ever sees 0 and returns false.
		GetTime();
		SetTime();
		if(mYear == System.DateTime.Now.Year)
		{
			if(mMonth == System.DateTime.Now.Month)
			{
				if(mDay == System.DateTime.Now.Day)
				{
					return true;
				}
			}
		}
		return false;
	}
    void Update()
    {
        
        // Home resets new-player data and locks every level except the first; F1 to F11 select
        // ship ids 1 to 11 under BattleShip; F12 unlocks every level.
        if (Input.GetKeyDown(KeyCode.Home))
        {
            InitFirst();
			UILevelData.InitAllLevel();
            Debug.Log("初始化成功！");
        }
        if (Input.GetKeyDown(KeyCode.F1))
        {
            PlayerPrefs.SetInt("BattleShip", 1);
            Debug.Log("使用ID1舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            PlayerPrefs.SetInt("BattleShip", 2);
            Debug.Log("使用ID2舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            PlayerPrefs.SetInt("BattleShip", 3);
            Debug.Log("使用ID3舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            PlayerPrefs.SetInt("BattleShip", 4);
            Debug.Log("使用ID4舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            PlayerPrefs.SetInt("BattleShip", 5);
            Debug.Log("使用ID5舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            PlayerPrefs.SetInt("BattleShip", 6);
            Debug.Log("使用ID6舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F7))
        {
            PlayerPrefs.SetInt("BattleShip", 7);
            Debug.Log("使用ID7舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            PlayerPrefs.SetInt("BattleShip", 8);
            Debug.Log("使用ID8舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            PlayerPrefs.SetInt("BattleShip", 9);
            Debug.Log("使用ID9舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F10))
        {
            PlayerPrefs.SetInt("BattleShip", 10);
            Debug.Log("使用ID10舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            PlayerPrefs.SetInt("BattleShip", 11);
            Debug.Log("使用ID11舰艇");
        }
        if (Input.GetKeyDown(KeyCode.F12))
        {
            UILevelData.OpenAllLevel();
            Debug.Log("所有关卡开启！");
        }
    }

    void Yao()
    {
    }

    void Test()
    {
	    UIShopData.Money = 999999;
		UILevelData.OpenAllLevel();
    }

    /// <summary>
    /// 初始化广告商、umeng
    /// </summary>
	void InitInterface()
	{
        ADManger.inter.Init();
        UMengManger.inter.Init();
	}

    #region Create New Player's Data
    void CheckFirst()
    {
        // An absent FirstOpen key reads 0, so this fires on a fresh install; InitFirst sets it to
        // 1.
        if (PlayerPrefs.GetInt("FirstOpen") == 0)
        {
            InitFirst();
        }
    }
	
	void CheckChangeLevel()
	{
			// One-time migration guarded by ChangeLevel1: rebuilds the Level<id> keys from the
			// database's Finish values.
			if(PlayerPrefs.GetInt("ChangeLevel1")==0)
			{
				UILevelData.InitLevelStar();
				PlayerPrefs.SetInt("ChangeLevel1",1);
			}
	}
	
    /// <summary>
    /// 初始化新玩家的游戏存档
    /// </summary>
    void InitFirst()
    {
        InitShip();

       

        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("QualityLevel", 5);
        PlayerPrefs.SetFloat("Sensitivity", 0.4f);
        PlayerPrefs.SetInt("FirstOpen", 1);
        // Key "1" is ship 1's owned flag, the form BuyShip writes; it must come after InitShip,
        // which reset every flag to 0.
        PlayerPrefs.SetInt("1", 1);
        PlayerPrefs.SetInt("BattleShip", 1);
        UIShopData.Money = 0; 
    }

    /// <summary>
    /// 初始化所有舰艇数据
    /// </summary>
    void InitShip()
    {
        // Init fills the ship cache first because InitAllShipBuyFlag walks that cache.
        UIShopData.Init();
        UIShopData.InitAllShipBuyFlag();
    }
    #endregion
}
