/*
 * Lazily created single UIShop that owns the shop window. Show and ShowMyShip instantiate the
 * UIShopWindow prefab on first use; Show then re-runs Init and PtGo, and ShowMyShip opens the
 * owned-ship view.
 */
using UnityEngine;

public class UIShop
{

    private static UIShop m_UIShop = null;
    public static UIShop Instance
    {
        get
        {
            if (m_UIShop == null)
            {
                m_UIShop = new UIShop();
            }
            return m_UIShop;
        }
    }


    public UIShopWindow ui;

    public void Show()
    {
        // Unity's overloaded null check also treats a destroyed window as null, so a new one is
        // instantiated.
        if (ui == null)
        {
            GameObject UIRoot = GameObject.Find("UI Root/Camera/UI");

            ui = AssetManager.Instantiate("Prefab/UI/UIShopWindow", UIRoot).GetComponent<UIShopWindow>();
        }
        ui.Init();
        ui.PtGo();
    }
    public void ShowMyShip()
    {
        if (ui == null)
        {
            GameObject UIRoot = GameObject.Find("UI Root/Camera/UI");

            ui = AssetManager.Instantiate("Prefab/UI/UIShopWindow", UIRoot).GetComponent<UIShopWindow>();
        }
        ui.ShowMyShip();
    }

    public void Hide()
    {
        if (ui)
        {
            ui.Closed();
        }
    }
}
