/*
 * Caches level and daily-refresh rows from the database in static dictionaries keyed by Id. Each
 * level's progress is kept in PlayerPrefs under Level<id>: -1 means locked, 0 means unlocked but
 * unfinished, and a positive value is the star count once finished. Init clears and reloads both
 * caches. InitLevelStar, GetMaxFinish, OpenAllLevel and InitAllLevel call Init themselves, while
 * the other lookups read whatever was last loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILevelData
{

    // 缓存数据
    private static Dictionary<int, DB_Level> m_LevelList = new Dictionary<int,DB_Level>();
    private static Dictionary<int, DB_DayRefresh> m_DayRefresh = new Dictionary<int, DB_DayRefresh>();
    private static int m_s1 = 0;
    private static int m_s2 = 0;
    private static int m_s3 = 0;

    public static void Init()
    {
        InitLevel();
        InitDayRefresh();
    }

    /// <summary>
    /// 初始化关卡列表缓存数据
    /// </summary>
    private static void InitLevel()
    {
        m_LevelList.Clear();
        List<DB_Level> lstLevel = DatabaseManager.Instance.GetLevel();
        foreach (var item in lstLevel)
        {
            // Duplicate Ids keep the first row.
            if (!m_LevelList.ContainsKey(item.Id))
            {
                m_LevelList.Add(item.Id, item);
            }
        }
    }

    private static void InitDayRefresh()
    {
        m_DayRefresh.Clear();
        List<DB_DayRefresh> lstDayRefresh = DatabaseManager.Instance.GetDayRefresh();
        foreach (var item in lstDayRefresh)
        {
            if (!m_DayRefresh.ContainsKey(item.Id))
            {
                m_DayRefresh.Add(item.Id, item);
            }
        }
    }

    /// <summary>
    /// 根据章节返回该章节的所有关卡
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public static List<DB_Level> GetLevelByStage(int stage)
    {
        List<DB_Level> result = new List<DB_Level>();
        foreach (var item in m_LevelList.Values)
        {
            if (stage == item.LevelId)
            {
                result.Add(item);
            }
        }
        return result;
    }

    public static DB_Level GetLevelById(int Level)
    {
        // Throws KeyNotFoundException when the id was not loaded.
        return m_LevelList[Level];
    }
    
    /// <summary>
    /// 根据章节获取该章节进度
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public static int GetStageProcess(int stage)
    {
        int result = 0;
        List<DB_Level> lstLevel = GetLevelByStage(stage);
        foreach (var item in lstLevel)
        {
            int star = GetLevelStar(item.Id);
            if (star > 0)
            {
                result += star;
            }
        }
        // Percent of the stage's maximum of three stars per level, with locked and unfinished
        // levels adding nothing; 4 levels with 3, 2, 0 and -1 stars give 5 of 12, truncated to 41.
        int process = (int)((result / (float)(lstLevel.Count * 3)) * 100);
        return process;
    }

    public static int GetLevelMoney(int Level)
    {
        return m_LevelList[Level].RewardMoney;
    }

    public static void InitLevelStar()
    {
        UILevelData.Init();
		// In dictionary order, finished rows keep Finish, the first unfinished row stores its
		// Finish and sets flag, and every later row is locked with -1.
		bool flag = false;
        foreach (DB_Level item in m_LevelList.Values)
        {

            if (flag) //之后数据
            {
                m_s1++;
                PlayerPrefs.SetInt("Level" + (item.Id).ToString(), -1);
                continue;
            }
            if (item.Finish > 0)//已有数据
            {
				m_s2++;
                PlayerPrefs.SetInt("Level" + (item.Id).ToString(), item.Finish);
                continue;
            }
            m_s3++;
            PlayerPrefs.SetInt("Level" + (item.Id).ToString(), item.Finish);
            flag = true;
        }
        if (m_LevelList.Count == 100)
        {
            // With exactly 100 cached levels, Level101 to Level120 are also written as locked.
            for (int i = 101; i < (100 + 20 + 1); i++)
            {
                PlayerPrefs.SetInt("Level" + (i).ToString(), -1);
            }
        }
        
    }

    /// <summary>
    /// 返回最新完成的关卡index
    /// </summary>
    /// <returns></returns>
    public static int GetMaxFinish()
    {
        UILevelData.Init();
        // mid ends one below the last id, in dictionary order, whose key reads 0 (an absent key
        // too); with ids 1 to 10 and only Level5 at 0, mid is 4.
        int mid = 0;
        foreach (var item in m_LevelList.Values)
        {
            if (PlayerPrefs.GetInt("Level" + item.Id) == 0)
            {
                mid = item.Id-1;
            }
        }

        // A positive value under Level<count> overrides mid with the count, treating the last
        // level as finished.
        if (PlayerPrefs.GetInt("Level"+m_LevelList.Count.ToString()) > 0)
        {
            mid=m_LevelList.Count;
        }


        return mid;
    }

    public static void OpenAllLevel()
    {
        UILevelData.Init();
        foreach (var item in m_LevelList.Values)
        {
            PlayerPrefs.SetInt("Level" + (item.Id).ToString(), 1);
        }
    }

    public static void InitAllLevel()
    {
        UILevelData.Init();
        foreach (var item in m_LevelList.Values)
        {
            PlayerPrefs.SetInt("Level" + (item.Id).ToString(), -1);
        }
        // Level1 stays unlocked at 0 so play can start.
        PlayerPrefs.SetInt("Level1", 0);
    }

    public static int GetLevelStar(int Level)
    {
        return PlayerPrefs.GetInt("Level" + (Level).ToString());
    }

    public static void UpdateLevel(int star)
    {
        // EnemyData.Level is the level just played; stored stars only rise.
        int lastStar = PlayerPrefs.GetInt("Level" + (EnemyData.Level).ToString());
        if (lastStar < star)
        {
            PlayerPrefs.SetInt("Level" + (EnemyData.Level).ToString(), star);
        }

        int next = PlayerPrefs.GetInt("Level" + (EnemyData.Level + 1).ToString());
        // Unlocks the next level from -1 to 0; an absent key reads 0 and is left unwritten, and a
        // finished next level keeps its stars.
        if (next < 0)
        {
            PlayerPrefs.SetInt("Level" + (EnemyData.Level + 1).ToString(), 0);
        }
    }
}
