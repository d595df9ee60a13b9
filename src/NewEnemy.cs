/*
 * Spawns the day's enemy ships in timed waves and counts kills toward a win. Start resets the
 * static counters, loads the wave table through InitDayEnemy and polls RefreshIndexEnemy every
 * 0.01 s, which spawns each wave once its delay has passed. At most five ships are active at once;
 * the rest wait inactive in m_WaitRefresh until DestroyEnemy frees a slot. Other scripts share the
 * static lists: EnemyPlane adds itself to the plane list, and Followpaodan picks targets from both
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewEnemy : MonoBehaviour
{
    public static int m_daycount = 0;
    public static List<GameObject> m_EnemyList = new List<GameObject>();
    public static List<GameObject> m_EnemyPlaneList = new List<GameObject>();
    private Dictionary<int, EnemyGroupList> m_RefreshGroup = new Dictionary<int, EnemyGroupList>();
    private List<Transform> m_PList = new List<Transform>();
    private int mIndex;
    private float m_time = 0;
    private float m_time2 = 0;
    private bool m_RefreshNow = false;
    private int m_index = 0;
    private int m_index2 = 0;
    private float m_refreshtime = 0;
    private float m_roletime = 0;
    public GameObject m_enemy;
    public List<Transform> mTran = new List<Transform>();
    private GameObject m_player;
    public static int m_Count;

    void Start()
    {
        m_daycount = 0;
        m_Count = 0;
        m_nowcount = 0;
        UIShopData.Init();
        StartRefresh();
        m_player = GameObject.Find("Main Camera/player");
        // Every 10 seconds, starting 10 seconds in, ChangeToLookAtPlayer is called on about half
        // of the ships.
        InvokeRepeating("InvokeLookAtPlayer",10,10);
    }

    void Update()
    {

    }

    public void StartRefresh()
    {
        m_EnemyList = new List<GameObject>();
        m_WaitRefresh = new List<GameObject>();
        m_EnemyPlaneList.Clear();
        InitDayEnemy();
        InvokeRepeating("RefreshIndexEnemy", 0.01f, 0.01f);
    }

    private void InvokeLookAtPlayer()
    {
        // Takes half of the ships that are not waiting, rounded down: 9 listed with 3 waiting
        // gives 3. This never exceeds the list size, so enough distinct indices always exist.
        int index = (int)((m_EnemyList.Count-m_WaitRefresh.Count) * 0.5f);
        List<int> list = new List<int>();
        int i = 0;
        while (i < index)
        {
            int a = UnityEngine.Random.Range(0, m_EnemyList.Count);
            if (list.Contains(a))
            {
                continue;
            }
            list.Add(a);//避免选择重复敌人
            m_EnemyList[a].GetComponent<enemy>().ChangeToLookAtPlayer();
            i++;
        }
    }
    
    public static float GetTotalKill()
    {
        // If m_daycount is still 0, the float division gives NaN or infinity rather than throwing.
        return (float)m_Count / (float)m_daycount;
    }
    private static List<GameObject> m_WaitRefresh = new List<GameObject>();
    private static int m_nowcount=0;

    //检测待机中的敌人，控制显示
    private static void CheckWaitRefresh()
    {
        // m_nowcount counts active ships. A queued ship is released only while the count is 4 or
        // less, which keeps at most five active.
        if (m_WaitRefresh.Count == 0 || m_nowcount > 4)
        {
            return;
        }
        GameObject obj = m_WaitRefresh[0];
        if (obj)
        {
            m_nowcount++;
            obj.SetActive(true);
            m_WaitRefresh.Remove(obj);
        }
    }

    //销毁敌人
    public static void DestroyEnemy(GameObject obj)
    {
        // The slot is freed before CheckWaitRefresh runs, so the next waiting ship can take it.
        m_nowcount--;
        m_Count++;
        CheckWaitRefresh();
        UIPlay.Instance.ui.ChangeEnemy();
        m_EnemyList.Remove(obj);
        // Once kills reach the day's total, the counter resets, SetbInvincible is called on the
        // Main Camera's move component and UIWin is shown.
        if (m_Count >= m_daycount)
        {
            m_Count = 0;
            GameObject.Find("Main Camera").GetComponent<move>().SetbInvincible();
            UIWin.Instance.Show();
        }
    }

    //随机出生点
    private int RandomPosition()
    {
        int index = UnityEngine.Random.Range(0, m_PList.Count);
        // Keeps drawing until a point at least 200 units from the player comes up, so m_PList must
        // hold at least one such point.
        while (!CheckDistance(index))
        {
            index = UnityEngine.Random.Range(0, m_PList.Count);
        }
        return index;
    }

    private bool CheckDistance(int  index)
    {
        Transform tran = m_PList[index];
        float dis = Vector3.Distance(tran.position,m_player.transform.position);
        if (dis < 200)
        {
            return false;
        }
        return true;
    }

    private void InitPositionList()
    {
        m_PList.Clear();
        foreach (Transform position in mTran)
        {
            m_PList.Add(position);
        }
    }

    private Transform RandomRolePosition()
    {
        int index = UnityEngine.Random.Range(0, mTran.Count);
        return mTran[index];
    }

    //加载场景敌人
    private void InitDayEnemy()
    {
        // Rows become groups keyed 1, 2, 3 in list order, which is the key order RefreshIndexEnemy
        // counts through. The first row's RefreshTime is the delay before the first wave.
        EnemyData.InitDayRefrensh();
        List<DB_DayRefresh> list = EnemyData.GetDayRefresh();
        int indexEnemy = 0;
        foreach (DB_DayRefresh refresh in list)
        {
            indexEnemy++;
            if (indexEnemy == 1)
            {
                m_refreshtime = refresh.RefreshTime;
            }

            int count = refresh.RefreshCount;
            Dictionary<int, EnemyGroup> group = FormatEnemyGroup(refresh.RefreshRule);
            EnemyGroupList list1 = new EnemyGroupList();
            list1.EnemyCount = count;
            list1.EnemyGroup = group;
            list1.RefreshTime = refresh.RefreshTime;
            list1.HealthAddition = refresh.HealthAddition;
            list1.AttackAddition = refresh.AttackAddition;
            list1.PaoNum = refresh.PaoNum;
            list1.PaoSpeed = refresh.PaoSpeed;
            list1.Reload = refresh.Reload;
            list1.PlaneNum = refresh.PlaneNum;
            // m_daycount sums the counts of every wave, giving the number of kills needed to win.
            m_daycount = m_daycount + count;
            m_RefreshGroup.Add(indexEnemy, list1);
        }
        EnemyData.EnemyCount = m_daycount;
    }

    public void RefreshIndexEnemy()
    {
        // Adds the repeat interval, so m_time tracks the seconds since the last wave.
        m_time += 0.01f;
        if (m_time < m_refreshtime && !m_RefreshNow)
        {
            return;
        }
        if (m_RefreshGroup.Count == 0)
        {
            return;
        }
        // Waves go out in key order. With delays of 5 and 10, the first wave spawns 5 s after
        // start and the second 10 s after the first, because m_time resets after each wave.
        m_index = m_index + 1;
        EnemyGroupList list = m_RefreshGroup[m_index];
        RefreshEnemy(list.EnemyCount, list.EnemyGroup, list.HealthAddition, list.AttackAddition, list.PaoNum, list.PaoSpeed, list.Reload, list.PlaneNum);
        //当前刷新下一组
        if (m_RefreshGroup.Count > 1)//现在是第index组
        {
            // Count still includes the wave just spawned, so a Count above 1 means a next group
            // exists at m_index + 1.
            m_refreshtime = m_RefreshGroup[m_index + 1].RefreshTime;
        }
        // Removing spawned groups empties the dictionary, after which every call returns early.
        m_RefreshGroup.Remove(m_index);
        m_time = 0;
    }

    private void RefreshEnemy(int count, Dictionary<int, EnemyGroup> _group, float HealthAddition, float AttackAddition, int _paoNum, float _paoSpeed, float _reload, int _planeNum)
    {
        // Each wave starts from the full set of spawn points, and every ship removes the point it
        // used, so no two ships in one wave share a point.
        InitPositionList();
        int spawned = 0;
        float odd = 0;
        foreach (int index in _group.Keys)
        {
            // EnemyOdd is a percentage of the wave count. 10 ships at 30 gives 3. The percentages are
            // rounded as a running total, so three groups of 33, 33 and 34 of 10 ships give 3, 4 and 3.
            odd += _group[index].EnemyOdd;
            int ecount = Mathf.RoundToInt((float)count * odd * 0.01f) - spawned;
            spawned += ecount;
            for (int i = 0; i < ecount; i++)
            {
                int rand = RandomPosition();
                Transform tran = m_PList[rand];
                m_PList.Remove(tran);
                RefreshEnemy(tran, _group[index].EnemyId, HealthAddition, AttackAddition, rand, _paoNum, _paoSpeed, _reload, _planeNum);
            }
        }
    }

    private void RefreshEnemy(Transform tran, int shipid, float HealthAddition, float AttackAddition, int index, int _paoNum, float _paoSpeed, float _reload, int _planeNum)
    {
        DB_Ship ship = UIShopData.GetShipById(shipid);
        string path = ship.GameAssetPath;
        GameObject source = AssetManager.Instantiate(path);
        GameObject enemy = AssetManager.Instantiate(m_enemy);
        // Local position and scale are saved because assigning a parent keeps the world pose and
        // changes them. Restoring them keeps the model's own offset inside the enemy root.
        Vector3 scale = source.transform.localScale;
        Vector3 pos = source.transform.localPosition;
        source.transform.parent = enemy.transform;
        enemy.name = shipid.ToString();
        source.transform.localPosition = pos;
        source.transform.localEulerAngles = Vector3.zero;
        source.transform.localScale = scale;
        source.name = ship.ShipName;
        m_EnemyList.Add(enemy);
        enemy script = enemy.GetComponent<enemy>();
        script.InitShip(ship, HealthAddition, AttackAddition,index, _paoNum, _paoSpeed, _reload,_planeNum);
        script.StartMove();
        enemy.transform.position = tran.transform.position + new Vector3(0, 0, 20f);
        enemy.transform.localEulerAngles = new Vector3(0,0,0);
        // With five ships already active, the new ship starts inactive and waits in m_WaitRefresh.
        if (m_nowcount > 4)
        {
            enemy.SetActive(false);
            m_WaitRefresh.Add(enemy);
        }
        else
        {
            m_nowcount++;
            enemy.SetActive(true);
        }
    }

    private Dictionary<int, EnemyGroup> FormatEnemyGroup(string group)
    {
        int count = 0;
        Dictionary<int, EnemyGroup> list = new Dictionary<int, EnemyGroup>();
        // The rule is a comma list of id,percent pairs, for example "3,40,5,60". The shortest pair,
        // such as "5,5", has 3 characters.
        while (group.Length >= 3)
        {
            count++;
            // Trace of "3,40,5,60": mark 1 and symbol 4 give id 3 and percent 40, leaving "5,60".
            // Then symbol is -1, so the percent runs to the end, giving id 5 and percent 60 and
            // leaving an empty rule.
            int mark = group.IndexOf(",");
            int symbol = group.IndexOf(",", mark + 1);
            int tempInt = symbol - mark - 1;
            if (symbol == -1)
            {
                tempInt = group.Length - mark - 1;
            }
            int shipid = int.Parse(group.Substring(0, mark));//compare the id with ship id
            int odd = int.Parse(group.Substring(mark + 1, tempInt));
            EnemyGroup eg = new EnemyGroup();
            eg.EnemyId = shipid;
            eg.EnemyOdd = odd;
            list.Add(count, eg);
            if (symbol == -1)
            {
                group = string.Empty;
            }
            else
            {
                group = group.Substring(symbol + 1, group.Length - symbol - 1);
            }
        }
        return list;
    }
}
