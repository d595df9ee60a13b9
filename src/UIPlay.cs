/*
 * Lazy singleton that creates the UIPlayWindow prefab under "UI Root/Camera/UI" on Show and asks
 * it to destroy itself on Hide.
 */
using UnityEngine;

public class UIPlay {

    public UIPlayWindow ui;

    static UIPlay m_UIPlay = null;
    public static UIPlay Instance
    {
        get
        {
            if (m_UIPlay == null)
            {
                m_UIPlay = new UIPlay();
            }
            return m_UIPlay;
        }
    }

    public void Show()
    {
        // A destroyed window compares equal to null, so Show rebuilds it.
        if (ui == null)
        {
            GameObject father = GameObject.Find("UI Root/Camera/UI");
            GameObject go = AssetManager.Instantiate("Prefab/UI/UIPlayWindow", father);
            ui = go.GetComponent<UIPlayWindow>();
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
