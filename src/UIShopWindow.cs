using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop: the player's ships one at a time, buying, choosing the ship for battle and upgrading its
/// armor, speed, damage and reload. It also stands the chosen ship on the menu (ShowMyShip).
/// </summary>
public class UIShopWindow : MonoBehaviour
{
    public TweenPosition m_pt;
    public UILabel m_money;
    public UILabel m_name;
    public UILabel m_price;
    public UILabel m_armor;
    public UILabel m_speed;
    public UILabel m_damage;
    public UILabel m_reload;
    public UILabel m_armorprice;
    public UILabel m_speedprice;
    public UILabel m_damageprice;
    public UILabel m_reloadprice;
    public UILabel m_message;
    public GameObject m_showparent;

    private List<int> m_ships = new List<int>();
    private int m_index;
    private GameObject m_myship;

    public void Init()
    {
        UIShopData.Init();
        // The player's ships are ids 1 to 11; 99 is the guide's and the enemy's are above it.
        m_ships.Clear();
        foreach (int id in UIShopData.GetAllShip().Keys)
        {
            if (id < 99)
            {
                m_ships.Add(id);
            }
        }
        m_ships.Sort();
        m_index = m_ships.IndexOf(PlayerPrefs.GetInt("BattleShip"));
        if (m_index < 0)
        {
            m_index = 0;
        }
        m_message.text = "";
        ShowShip();
    }

    public void PtGo()
    {
        m_pt.Play(true);
    }

    public void NextShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_index = (m_index + 1) % m_ships.Count;
        m_message.text = "";
        ShowShip();
    }

    public void PreviousShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_index = (m_index + m_ships.Count - 1) % m_ships.Count;
        m_message.text = "";
        ShowShip();
    }

    private DB_Ship CurrentShip()
    {
        return UIShopData.GetShipById(m_ships[m_index]);
    }

    private bool IsOwned(int id)
    {
        return PlayerPrefs.GetInt(id.ToString()) == 1;
    }

    private void ShowShip()
    {
        DB_Ship ship = CurrentShip();
        int id = ship.ShipId;
        m_money.text = UIShopData.Money.ToString();
        m_name.text = ship.ShipName;
        m_price.text = IsOwned(id) ? "Owned" : ship.Price.ToString();
        m_armor.text = UIShopData.GetShipItemValue(id, ship.ArmorLevel, 1).ToString();
        m_speed.text = UIShopData.GetShipItemValue(id, ship.SpeedLevel, 2).ToString();
        m_damage.text = UIShopData.GetShipItemValue(id, ship.DamageLevel, 3).ToString();
        m_reload.text = UIShopData.GetShipItemValueF(id, ship.ReloadLevel, 4).ToString();
        m_armorprice.text = NextPrice(ship, 1);
        m_speedprice.text = NextPrice(ship, 2);
        m_damageprice.text = NextPrice(ship, 3);
        m_reloadprice.text = NextPrice(ship, 4);
    }

    private int GetLevel(DB_Ship ship, int index)
    {
        switch (index)
        {
            case 1:
                return ship.ArmorLevel;
            case 2:
                return ship.SpeedLevel;
            case 3:
                return ship.DamageLevel;
        }
        return ship.ReloadLevel;
    }

    /// <summary>
    /// The price of the next level; the top level has no price row.
    /// </summary>
    private string NextPrice(DB_Ship ship, int index)
    {
        int price = UIShopData.GetShipItemPrice(ship.ShipId, GetLevel(ship, index) + 1, index);
        return price > 0 ? price.ToString() : "MAX";
    }

    public void BuyShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        DB_Ship ship = CurrentShip();
        if (IsOwned(ship.ShipId))
        {
            return;
        }
        if (!UIShopData.BuyShip(ship.ShipId))
        {
            m_message.text = "Not enough money";
            return;
        }
        m_message.text = "Bought";
        ShowShip();
    }

    /// <summary>
    /// An owned ship becomes the one that sails into battle.
    /// </summary>
    public void ChooseShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        DB_Ship ship = CurrentShip();
        if (!IsOwned(ship.ShipId))
        {
            m_message.text = "Buy the ship first";
            return;
        }
        PlayerPrefs.SetInt("BattleShip", ship.ShipId);
        m_message.text = ship.ShipName + " sails";
        ShowMyShip();
    }

    public void UpgradeArmor()
    {
        Upgrade(1);
    }

    public void UpgradeSpeed()
    {
        Upgrade(2);
    }

    public void UpgradeDamage()
    {
        Upgrade(3);
    }

    public void UpgradeReload()
    {
        Upgrade(4);
    }

    private void Upgrade(int index)
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        DB_Ship ship = CurrentShip();
        if (!IsOwned(ship.ShipId))
        {
            m_message.text = "Buy the ship first";
            return;
        }
        // Refused at the top level, which has no price row, or when the money is short.
        if (!UIShopData.ShipItemLevelUp(ship.ShipId, index))
        {
            m_message.text = NextPrice(ship, index) == "MAX" ? "Top level" : "Not enough money";
            return;
        }
        // The new level is in the database; the cache is read again.
        UIShopData.Init();
        m_message.text = "Upgraded";
        ShowShip();
    }

    /// <summary>
    /// Stands the ship chosen for battle under m_showparent, replacing the one shown before.
    /// </summary>
    public void ShowMyShip()
    {
        UIShopData.Init();
        if (m_myship)
        {
            Destroy(m_myship);
        }
        DB_Ship ship = UIShopData.GetShipById(PlayerPrefs.GetInt("BattleShip"));
        m_myship = AssetManager.Instantiate(ship.GameAssetPath, m_showparent);
        m_myship.name = ship.ShipName;
    }

    public void Closed()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_pt.Play(false);
        Invoke("Des", 1.0f);
    }

    private void Des()
    {
        UIMenu.Instance.Show();
        Destroy(gameObject);
    }
}
