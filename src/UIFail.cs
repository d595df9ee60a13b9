/*
 * A lazily created singleton that places the failure window prefab under the UI root and asks it
 * to close.
 */
using UnityEngine;

public  class UIFail {

    private static UIFail m_UIFail = null;
    public static UIFail Instance
    {
        get
        {
            if (m_UIFail == null)
            {
                m_UIFail = new UIFail();
            }
            return m_UIFail;
        }
    }

    public UIFailWindow ui;

    public void Show()
    {
        // A destroyed window compares equal to null in Unity, so Show after a close creates a
        // fresh window.
        if (ui == null)
        {
            GameObject uiRoot = GameObject.Find("UI Root/Camera/UI");
            GameObject go = AssetManager.Instantiate("Prefab/UI/UIFailWindow", uiRoot);
            ui = go.GetComponent<UIFailWindow>();
        }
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
