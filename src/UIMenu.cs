/*
 * Lazily created single UIMenu. Show instantiates the UIMenuWindow prefab under the "UI
 * Root/Camera/UI" object the first time and reuses it afterwards; Hide closes the window only when
 * one exists.
 */
using UnityEngine;

public class UIMenu
{

    private static UIMenu m_UIMenu = null;
    public static UIMenu Instance
    {
        get
        {
            if (m_UIMenu == null)
            {
                m_UIMenu = new UIMenu();
            }
            return m_UIMenu;
        }
    }


    public UIMenuWindow ui;

    public void Show()
    {
        if (ui == null)
        {
            GameObject UIRoot = GameObject.Find("UI Root/Camera/UI");

            ui = AssetManager.Instantiate("Prefab/UI/UIMenuWindow", UIRoot).GetComponent<UIMenuWindow>();
        }
        ui.Show();
    }

    public void Hide()
    {
        if (ui)
        {
            ui.Closed();
        }
    }
}
