using UnityEngine;

/// <summary>
/// Small helpers the scene and prefab builders share: objects, colliders, NGUI widgets, buttons
/// and slide tweens. UI positions are NGUI pixels, (0,0) the screen's middle.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cy = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody Body(GameObject go)
    {
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        return body;
    }

    public static UILabel Label(GameObject parent, string name, string text, float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public static UISprite Sprite(GameObject parent, string name, float alpha, float fill, float x = 0, float y = 0)
    {
        UISprite sprite = Obj(name, parent, x, y).AddComponent<UISprite>();
        sprite.alpha = alpha;
        sprite.fillAmount = fill;
        return sprite;
    }

    /// <summary>A button object that calls target.method when pressed.</summary>
    public static Button Btn(GameObject parent, string name, MonoBehaviour target, string method, float x = 0, float y = 0)
    {
        return Bind(Obj(name, parent, x, y), target, method);
    }

    /// <summary>Makes an existing object a button.</summary>
    public static Button Bind(GameObject go, MonoBehaviour target, string method, string then = null)
    {
        Button button = go.AddComponent<Button>();
        button.target = target;
        button.method = method;
        button.then = then;
        return button;
    }

    /// <summary>A cooldown sweep: a sprite whose collider, enabled while it sweeps, blocks the button.</summary>
    public static UISprite Sweep(Button button)
    {
        UISprite sprite = Sprite(button.gameObject, "Sweep", 1, 0);
        button.blocker = Box(sprite.gameObject, 80, 80, 1, false);
        button.blocker.enabled = false;
        return sprite;
    }

    /// <summary>A half-second slide between two local positions; the object starts at `from`.</summary>
    public static TweenPosition Tween(GameObject go, float fx, float fy, float tx = 0, float ty = 0)
    {
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.from = new Vector3(fx, fy, 0);
        tween.to = new Vector3(tx, ty, 0);
        tween.duration = 0.5f;
        go.transform.localPosition = tween.from;
        return tween;
    }

    /// <summary>A "UI Root/Camera/UI" tree, far below the battle so its colliders touch nothing there.</summary>
    public static GameObject UIRoot()
    {
        GameObject root = Obj("UI Root", null, 0, -5000, 0);
        return Obj("UI", Obj("Camera", root));
    }
}
