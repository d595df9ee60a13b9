/*
 * Turns the current scene into the text of the `show` command. Print walks the scene objects
 * twice. The first pass gathers UI lines for visible objects under a window and records which
 * windows gave any widget line. Then it writes, in order, the scene name, the windows, the UI
 * lines, the GUI labels, and, on a second pass, GUIText, music and the battle world; the plane and
 * shell counts come last. OnScreen is also what Button.Pressable uses, so a button prints and
 * presses under the same rule. The counts live in a static dictionary that Print clears at each
 * call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The `show` command: what the screen shows, one greppable line each. UI parts count when they
/// are active and on screen (a window slid away by its tween is off screen).
/// </summary>
public static class ScreenText
{
    /// <summary>Objects under "UI Root/Camera/UI" are on screen while their offset from it is within
    /// the screen (with some margin); everything else is.</summary>
    public static bool OnScreen(GameObject go)
    {
        // The offset adds up local positions from the object up to, but not including, the UI
        // object. A button at y = 150 in a window at (0, 2000) gives y = 2150, which is off
        // screen.
        Vector3 offset = Vector3.zero;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (IsUI(t)) return Mathf.Abs(offset.x) < 1000 && Mathf.Abs(offset.y) < 1000;
            offset += t.localPosition;
        }
        // No "UI Root/Camera/UI" ancestor was found.
        return true;
    }

    static bool IsUI(Transform t)
    {
        // All three names must match in a chain, so a lone object named "UI" doesn't count.
        return t.name == "UI" && t.parent != null && t.parent.name == "Camera" && t.parent.parent != null && t.parent.parent.name == "UI Root";
    }

    /// <summary>The child of "UI Root/Camera/UI" the object is in, or null.</summary>
    static Transform Window(GameObject go)
    {
        // Returns the ancestor whose parent is UI. The UI object itself and anything above it give
        // null.
        for (Transform t = go.transform; t.parent != null; t = t.parent)
        {
            if (IsUI(t.parent)) return t;
        }
        return null;
    }

    static bool Visible(GameObject go) { return go.activeInHierarchy && OnScreen(go); }

    public static string Path(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    /// <summary>
    /// Up to two decimals in invariant culture: 0.5 prints "0.5" and 1 prints "1".
    /// </summary>
    static string N(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

    /// <summary>
    /// Maps Unity's 0 to 360 range to signed angles, so 350 becomes -10.
    /// </summary>
    static float Signed(float angle) { return angle > 180 ? angle - 360 : angle; }

    /// <summary>
    /// Math.Round rounds halves to the even number, so 2.5 prints "2".
    /// </summary>
    static string I(float v) { return ((int)System.Math.Round(v)).ToString(CultureInfo.InvariantCulture); }

    public static void Print(TextWriter o)
    {
        List<GameObject> all = Engine.SceneObjects.ToList();
        // The counts are static and would pile up across calls without this clear.
        counts.Clear();
        List<string> ui = new List<string>();
        HashSet<Transform> windows = new HashSet<Transform>();
        foreach (GameObject go in all)
        {
            Transform window = Window(go);
            // Only objects inside a window that are active and on screen give UI lines.
            if (window == null || !Visible(go)) continue;
            int count = ui.Count;
            string path = Path(go);
            Button b = go.GetComponent<Button>();
            if (b != null && b.enabled)
            {
                Collider own = go.GetComponent<Collider>();
                // "(off)" means the button's own collider is disabled; "(busy)" means some other
                // check of Pressable failed, such as an enabled blocker.
                ui.Add("button " + b.method + ": " + path + (own != null && !own.enabled ? " (off)" : b.Pressable ? "" : " (busy)"));
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled) ui.Add("label " + path + ": " + label.text.Replace("\n", "\\n"));
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled) ui.Add("sprite " + path + ": alpha=" + N(sprite.alpha) + " fill=" + N(sprite.fillAmount));
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null) ui.Add("toggle " + path + ": " + (toggle.value ? "on" : "off"));
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null) ui.Add("slider " + path + ": " + N(slider.value));
            // A window is printed only when one of its objects added a widget line. The ship line
            // below is added after this check, so it doesn't count.
            if (ui.Count > count) windows.Add(window);
            // The ship a window stands (the menu's chosen ship) doesn't make its window seen.
            if (go.transform.FindChild("PlaneBirth") != null) ui.Add("ship " + path);
        }
        o.WriteLine("scene " + Application.loadedLevelName);
        // Windows print in scene order, not in the order they were found.
        foreach (GameObject go in all)
        {
            if (windows.Contains(go.transform)) o.WriteLine("window " + go.name);
        }
        foreach (string line in ui) o.WriteLine(line);
        foreach (string text in Engine.GuiLabels) o.WriteLine("gui: " + text);
        foreach (GameObject go in all)
        {
            GUIText text = go.GetComponent<GUIText>();
            if (text != null && text.enabled && go.activeInHierarchy && text.text.Length > 0) o.WriteLine("guitext: " + text.text);
            if (go.GetComponent<AudioManager>() != null)
            {
                AudioSource music = go.GetComponent<AudioSource>();
                if (music.clip != null) o.WriteLine("music: " + music.clip.name + " volume=" + N(music.volume) + (music.isPlaying ? "" : " (stopped)"));
            }
            World(o, go);
        }
        // SortedDictionary prints the counts in key order.
        foreach (KeyValuePair<string, int> kind in counts) o.WriteLine(kind.Key + ": " + kind.Value);
    }

    /// <summary>Planes and shells in the air, counted by name.</summary>
    static readonly SortedDictionary<string, int> counts = new SortedDictionary<string, int>();

    static void Count(string kind)
    {
        int count;
        // A missing key leaves count at 0, so the first sighting stores 1.
        counts.TryGetValue(kind, out count);
        counts[kind] = count + 1;
    }

    /// <summary>The battle's view: sky and sea, the player's ship, the enemies, planes, shells and
    /// the hit marker on the walls.</summary>
    static void World(TextWriter o, GameObject go)
    {
        if (!go.activeInHierarchy) return;
        t switcher = go.GetComponent<t>();
        if (switcher != null)
        {
            // The sky line prints the name of the skybox's current material.
            o.WriteLine("sky: " + switcher.m_skybox.material.name);
            foreach (GameObject sea in switcher.m_listsea.Where(s => s != null && s.activeSelf)) o.WriteLine("sea: " + sea.name);
        }
        move player = go.GetComponent<move>();
        if (player != null)
        {
            Vector3 p = go.transform.position;
            o.WriteLine("player: health=" + N(player.GetHealth()) + "/" + N(player.GetTotalHealth()) + " x=" + I(p.x)
                + " z=" + I(p.z) + " heading=" + I(go.transform.eulerAngles.y)
                + (player.m_shield != null && player.m_shield.activeSelf ? " shield" : ""));
            // The ship models are the children of the player object that have a PlaneBirth. Pitch
            // and roll are printed signed, and each gun's world yaw is rounded.
            Transform model = go.transform.FindChild("player");
            foreach (Transform ship in model)
            {
                if (ship.FindChild("PlaneBirth") == null) continue;
                Vector3 tilt = ship.localEulerAngles;
                o.WriteLine("model " + ship.name + ": y=" + N(ship.localPosition.y) + " pitch=" + N(Signed(tilt.x)) + " roll=" + N(Signed(tilt.z)));
                string guns = "";
                foreach (Transform gun in ship)
                {
                    if (gun.name.Length == 2 && (gun.name[0] == 'L' || gun.name[0] == 'R')) guns += " " + gun.name + "=" + I(gun.eulerAngles.y);
                }
                o.WriteLine("guns:" + guns);
            }
        }
        enemy e = go.GetComponent<enemy>();
        if (e != null)
        {
            Vector3 p = go.transform.position;
            o.WriteLine("enemy " + Path(go) + ": x=" + I(p.x) + " z=" + I(p.z)
                + (e.mFire2 != null && e.mFire2.activeSelf ? " fire2" : "") + (e.m_fire != null && e.m_fire.activeSelf ? " fire" : "")
                + (e.GetDeath() ? " sinking" : ""));
        }
        // Keys carry the object's name, so "planes plane_enemy" and "planes plane_player" count
        // apart.
        if (go.GetComponent<EnemyPlane>() != null || go.GetComponent<PlaneFly>() != null) Count("planes " + go.name);
        if (go.GetComponent<paodan>() != null || go.GetComponent<Followpaodan>() != null) Count("shells " + go.name);
        DestroyByTime timed = go.GetComponent<DestroyByTime>();
        if (timed != null && timed.enabled) o.WriteLine("effect " + go.name);
        HitPoint wall = go.GetComponent<HitPoint>();
        // The marker line shows only while the marker's renderer is enabled, and it prints the
        // alpha of its material's _Color.
        if (wall != null && wall.m_obj.renderer.enabled) o.WriteLine("marker " + go.name + ": alpha=" + N(wall.m_obj.renderer.material.GetColor("_Color").a));
    }
}
