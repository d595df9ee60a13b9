/*
 * Static store of enemy wave data: the current level and a cache of day-refresh rows keyed by Id.
 * InitDayRefrensh fills the cache once from the database. GetDayRefresh returns the rows whose Day
 * equals Level, so it finds nothing until the cache is filled.
 */
using System.Collections.Generic;

public class EnemyData
{
    public EnemyData()
    {
    }
    private static Dictionary<int, DB_DayRefresh> m_DayRefresh = new Dictionary<int, DB_DayRefresh>();

    private static int m_Level = 0;
    public static int Level
    {
        get
        {
            // Zero marks the level as unset, so the first read gives the level after the highest
            // finished one.
            if (m_Level == 0)
            {
                m_Level = UILevelData.GetMaxFinish()+1;
            }
            return m_Level;
        }
        set
        {
            m_Level = value;
        }
    }

    private static int m_EnemyCount = 0;
    public static int EnemyCount
    {
        get { return m_EnemyCount; }
        set { m_EnemyCount = value; }
    }

    public static void InitDayRefrensh()
    {
        if (m_DayRefresh.Count == 0)
        {
            List<DB_DayRefresh> list = DatabaseManager.Instance.GetDayRefresh();
            foreach (DB_DayRefresh refresh in list)
            {
                // When an Id repeats, its first row is kept.
                if (!m_DayRefresh.ContainsKey(refresh.Id))
                {
                    m_DayRefresh.Add(refresh.Id, refresh);
                }
            }
        }
    }

    public static Dictionary<int, DB_DayRefresh> GetAllDay()
    {
        return m_DayRefresh;
    }

    public static List<DB_DayRefresh> GetDayRefresh()
    {
        List<DB_DayRefresh> list = new List<DB_DayRefresh>();
        foreach (DB_DayRefresh refresh in m_DayRefresh.Values)
        {
            if (refresh.Day == Level)
            {
                list.Add(refresh);
            }
        }
        return list;
    }
}
