/*
 * A lazily created singleton that places the level window under the UI root on the first Show,
 * resets it with BackPt2 on every Show, and closes it on Hide.
 */
using UnityEngine;

public class UILevel
{

    private static UILevel m_UILevel = null;
    public static UILevel Instance
    {
        get
        {
            if (m_UILevel == null)
            {
                m_UILevel = new UILevel();
            }
            return m_UILevel;
        }
    }

    public UILevelWindow ui;

    public void Show()
    {
        if (ui == null)
        {
            GameObject uiRoot = GameObject.Find("UI Root/Camera/UI");
            GameObject go = AssetManager.Instantiate("Prefab/UI/UILevelWindow", uiRoot );
            ui = go.GetComponent<UILevelWindow>();
        }
        // This runs on every Show, including when an existing window is reused.
        ui.BackPt2();
    }

    public void Hide()
    {
        // The bool test is false for a destroyed window, so Closed reaches only a live one.
        if (ui)
        {
            ui.Closed();
        }
    }
}
