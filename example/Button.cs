using System.Reflection;
using UnityEngine;

/// <summary>
/// An on-screen button, as NGUI's UIButton sends its click: pressing it calls `method` on `target`
/// (by name, public or private, with no argument or with one GameObject). A toggle button first
/// flips its UIToggle (or sets it, for a radio button of a group, clearing its siblings). A button
/// whose own collider is disabled, or whose blocker collider is enabled, can't be pressed.
/// </summary>
public class Button : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public string then;
    public Collider blocker;
    public UIToggle toggle;
    public bool radio;

    public bool Pressable
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Collider own = GetComponent<Collider>();
            if (own != null && !own.enabled) return false;
            return (blocker == null || !blocker.enabled) && ScreenText.OnScreen(gameObject);
        }
    }

    public void Press(GameObject arg)
    {
        if (toggle != null)
        {
            if (radio)
            {
                foreach (Transform sibling in transform.parent)
                {
                    UIToggle other = sibling.GetComponent<UIToggle>();
                    if (other != null) other.value = false;
                }
                toggle.value = true;
            }
            else
            {
                toggle.value = !toggle.value;
            }
        }
        Call(method, arg);
        if (!string.IsNullOrEmpty(then)) Call(then, arg);
    }

    /// <summary>An exception in the handler is logged, as the engine logs one in a script's callback.</summary>
    void Call(string name, GameObject arg)
    {
        MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        try
        {
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { arg ?? gameObject } : null, null);
        }
        catch (System.Exception e)
        {
            Engine.Log(e.GetType().Name + ": " + e.Message + " (in " + target.GetType().Name + "." + name + ")\n" + e.StackTrace);
        }
    }
}
