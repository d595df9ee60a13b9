/*
 * Holds ship rows and per-level upgrade rows from the database in static caches, and keeps the
 * player's money in PlayerPrefs under MyMoney. Init must run before lookups, because GetShipById,
 * ShipItemLevelUp and BuyShip index m_ShipList directly and the price and value queries scan
 * m_ShipItemLevelList. Buying and upgrading compare the price with Money and subtract it, then
 * record the result: a ship as an owned flag in PlayerPrefs under its id, an upgrade through
 * DatabaseManager.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIShopData
{

    // 缓存数据
    private static Dictionary<int, DB_Ship> m_ShipList = new Dictionary<int, DB_Ship>();
    private static List<DB_ShipItemLevel> m_ShipItemLevelList = new List<DB_ShipItemLevel>();

    public static void Init()
    {
       InitShipList();
       InitShipItemLevelList();
    }

    /// <summary>
    /// 初始化舰艇列表
    /// </summary>
    private static void InitShipList()
    {
        m_ShipList.Clear();
        List<DB_Ship> lstShip = DatabaseManager.Instance.GetAllShip();
        foreach (var item in lstShip)
        {
            // Duplicate ShipIds keep the first row.
            if (!m_ShipList.ContainsKey(item.ShipId))
            {
                m_ShipList.Add(item.ShipId, item);
            }
        }
    }

    /// <summary>
    /// 根据名字返回查询舰艇
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static DB_Ship GetShipByName(string name)
    {
        // Linear scan in dictionary order; returns the first name match or null.
        foreach (var item in m_ShipList.Values)
        {
            if (item.ShipName == name)
            {
                return item;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 根据ID返回查询舰艇
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static DB_Ship GetShipById(int id)
    {
        // Throws KeyNotFoundException for an id not loaded.
        return m_ShipList[id];
    }

    /// <summary>
    /// 初始化舰艇升级列表
    /// </summary>
    private static void InitShipItemLevelList()
    {
        // The database list is stored as returned, with no duplicate filtering.
        m_ShipItemLevelList = DatabaseManager.Instance.GetShipItemLevel();
    }
    
    /// <summary>
    /// 根据舰艇ID，等级，属性类型查找升级价格
    /// </summary>
    /// <param name="shipid">舰艇ID</param>
    /// <param name="level">等级[1-5]</param>
    /// <param name="index">类型[1-4]1.装甲2.航速3.火力4.装填</param>
    /// <returns></returns>
    public static int GetShipItemPrice(int shipid, int level, int index)
    {
        // The first row matching ship and level decides; an index outside 1 to 4 keeps the scan
        // going, and no match returns 0, which ShipItemLevelUp reads as no further level.
        foreach (var item in m_ShipItemLevelList)
        {
            if (item.ShipId == shipid && item.ItemLevel == level)
            {
                switch (index)
                {
                    case 1:
                        return item.ArmorPrice;
                    case 2:
                        return item.SpeedPrice;
                    case 3:
                        return item.DamagePrice;
                    case 4:
                        return item.ReloadPrice;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据舰艇ID，等级，属性类型查找属性值
    /// </summary>
    /// <param name="shipid">舰艇ID</param>
    /// <param name="level">等级[1-5]</param>
    /// <param name="index">类型[1-3]1.装甲2.航速3.火力</param>
    /// <returns></returns>
    public static int GetShipItemValue(int shipid, int level, int index)
    {
        // Same lookup returning stat values; Reload is only offered by GetShipItemValueF.
        foreach (var item in m_ShipItemLevelList)
        {
            if (item.ShipId == shipid && item.ItemLevel == level)
            {
                switch (index)
                {
                    case 1:
                        return item.Armor;
                    case 2:
                        return item.Speed;
                    case 3:
                        return item.Damage;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the stats as float, and index 4 adds Reload.
    /// </summary>
    public static float GetShipItemValueF(int shipid, int level, int index)
    {
        foreach (var item in m_ShipItemLevelList)
        {
            if (item.ShipId == shipid && item.ItemLevel == level)
            {
                switch (index)
                {
                    case 1:
                        return item.Armor;
                    case 2:
                        return item.Speed;
                    case 3:
                        return item.Damage;
                    case 4:
                        return item.Reload;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 某艘舰艇某项属性升级，如果钱够，返回TRUE,否则返回FALSE
    /// </summary>
    /// <param name="shipid"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool ShipItemLevelUp(int shipid, int index)
    {
        DB_Ship ship = m_ShipList[shipid];
        // An index outside 1 to 4 leaves level 0, and the price lookup for that index then returns
        // 0, so the upgrade is refused.
        int level = 0;
        switch (index)
        {
            case 1:
                level = ship.ArmorLevel;
                break;
            case 2:
                level = ship.SpeedLevel;
                break;
            case 3:
                level = ship.DamageLevel;
                break;
            case 4:
                level = ship.ReloadLevel;
                break;
        }
        // Example: ArmorLevel 2 with index 1 looks up the armour price of level 3.
        int price = GetShipItemPrice(ship.ShipId, level + 1, index);
        // A price equal to Money is allowed, leaving 0. A price of 0 (no next-level row) is refused.
        if (price <= 0 || price > Money)
        {
            return false;
        }

        // Money is debited before the database records the upgrade.
        Money -= price;
        DatabaseManager.Instance.ShipItemLevelUp(shipid, index);
        return true;
    }

    /// <summary>
    /// 返回所有舰艇列表
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, DB_Ship> GetAllShip()
    {
        // Returns the live cache, which Init clears and refills in place.
        return m_ShipList;
    }

    /// <summary>
    /// 返回舰艇升级表
    /// </summary>
    /// <returns></returns>
    public static List<DB_ShipItemLevel> GetShipItemLevel()
    {
        return m_ShipItemLevelList;
    }

    /// <summary>
    /// 返回玩家最新的通关关卡
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLevelFinish()
    {
       return DatabaseManager.Instance.GetMaxFinishLevel();
    }

    /// <summary>
    /// 购买某条舰艇，如果购买成功，返回TRUE,否则返回FALSE
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool BuyShip(int id)
    {
        // A price equal to Money is accepted, leaving 0; the ship's id string becomes its
        // owned-flag key.
        int price = m_ShipList[id].Price;
        if (price > Money)
        {
            return false;
        }
        Money -= price;

        PlayerPrefs.SetInt(id.ToString(), 1);
        return true;
    }

    public static int Money
    {
        // An absent key reads 0.
        set
        {
            PlayerPrefs.SetInt("MyMoney", value);
        }

        get
        {
            return PlayerPrefs.GetInt("MyMoney");
        }
    }

    public static void InitAllShipBuyFlag()
    {
        // Writes 0 under each cached ship id, so Init must have filled m_ShipList first.
        foreach (var item in m_ShipList.Keys)
        {
            PlayerPrefs.SetInt(item.ToString(), 0);
        }
    }
}
