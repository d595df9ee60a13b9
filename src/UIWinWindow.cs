using UnityEngine;

public class UIWinWindow : MonoBehaviour {
    public UILabel m_rewardmoney;
    public UILabel m_rewardkill;
    public UISprite m_star1;
    public UISprite m_star2;
    public UISprite m_star3;

    void Start () {
        ShowStar();
        ShowMoney();
        ShowKill();
        // The window goes back to the menu by itself after 5 seconds.
        Invoke("Closed", 5);
    }

    /// <summary>
    /// 3 stars when the ship keeps more than two thirds of its armor, 2 above one third, else 1.
    /// Saving them also opens the next level.
    /// </summary>
    private void ShowStar()
    {
        move logic = GameObject.Find("Main Camera").GetComponent<move>();
        float health = logic.GetHealth();
        float total = logic.GetTotalHealth();
        int star = 1;
        if (health > total * 2f / 3f)
        {
            star = 3;
        }
        else if (health > total / 3f)
        {
            star = 2;
        }
        UILevelData.UpdateLevel(star);
        m_star1.alpha = 1;
        m_star2.alpha = star >= 2 ? 1 : 0;
        m_star3.alpha = star >= 3 ? 1 : 0;
    }

    private void ShowMoney()
    {
        // The level cache is filled again, as a battle may start without the level window.
        UILevelData.Init();
        int money = UILevelData.GetLevelMoney(EnemyData.Level);
        m_rewardmoney.text = money.ToString();
        UIShopData.Money += money;
    }

    private void ShowKill()
    {
        // NewEnemy.m_Count is reset before the window opens; every ship of the level was sunk.
        m_rewardkill.text = EnemyData.EnemyCount.ToString();
    }

    public void Closed()
    {
        UIPlay.Instance.ui.EndGame();
        Destroy(this.gameObject);
    }
}
