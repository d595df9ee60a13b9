/*
 * Show creates the win window under the UI root and keeps its component; Hide calls that window's
 * Closed, which ends the game and destroys the window.
 */
using UnityEngine;

/// <summary>
/// Lazy singleton wrapping the win window; plain class, not a MonoBehaviour.
/// </summary>
public class UIWin {

    private static UIWin m_UIWin = null;
    public static UIWin Instance
    {
        get
        {
            if (m_UIWin == null)
            {
                m_UIWin = new UIWin();
            }
            return m_UIWin;
        }
    }

    public UIWinWindow ui;

    public void Show()
    {
        // A destroyed window compares equal to null in Unity, so the next Show builds a new one.
        if (ui == null)
        {
            GameObject uiRoot = GameObject.Find("UI Root/Camera/UI");
            GameObject go = AssetManager.Instantiate("Prefab/UI/UIWinWindow", uiRoot);
            ui = go.GetComponent<UIWinWindow>();
        }
    }

    public void Hide()
    {
        if (ui)
        {
            ui.Closed();
        }
    }
}
