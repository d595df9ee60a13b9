/*
 * Shows a fixed coin reward and the kill count, credits the coins when the window starts, and
 * loads the menu scene after eight seconds or on Closed.
 */
using UnityEngine;

public class UIFailWindow : MonoBehaviour {
    public UILabel m_rewardmoney;
    public UILabel m_rewardkill;
    private float m_result;
	// Use this for initialization
	void Start () {
        ShowMoney();
        ShowKill();
        Invoke("Closed",8);
	}

    private void ShowMoney()
    {
        m_result = NewEnemy.GetTotalKill() * 0.1f;
        int Index = 50;
        m_rewardmoney.text = Index.ToString();
        // The coins are credited once per window, in Start.
        UIShopData.Money += Index;
    }

    private void ShowKill()
    {
        m_rewardkill.text = NewEnemy.m_Count.ToString();
    }

    public void Closed()
    {
        Application.LoadLevel("Sence_Menu");
        Destroy(this.gameObject);
    }
}
