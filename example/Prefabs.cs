/*
 * Builds every asset the game loads by path and files each one with Resources.Register under that
 * path. Register reads the ship rows first, then, inside the callback given to Engine.BuildAssets,
 * builds the seven windows, one model per distinct ship asset path, both planes, the shells and
 * the timed effects; the two textures and the sound clips are registered after that callback, as
 * bare named objects. Each window builder makes a root holding its window script, points the
 * script's fields at widgets made with Build's helpers, and binds buttons to the script's methods
 * by name. Those names must match methods on the window scripts, because Button looks them up only
 * when pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// The assets the scripts load by path: the windows (Prefab/UI/...), the ship models at their
/// GameAssetPath, planes, shells, effects, textures and sounds. Art is a blank placeholder.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Each name becomes a "Sound/" clip that carries only its name.
    /// </summary>
    static readonly string[] Sounds = { "menu", "level", "play", "bg1", "bg2", "bt", "shipfire", "boom", "enemydeath", "fly", "planefire" };
    /// <summary>
    /// Each name becomes a "Prefab/Player/" object that carries a 3-second DestroyByTime and
    /// nothing else.
    /// </summary>
    static readonly string[] Effects = { "big Explosion", "ByPlaneAttackBig", "ByPlaneAttack", "boom", "Smoke1" };

    /// <summary>Registers every asset; needs Engine.Reset first (the ship rows come from the database).</summary>
    public static void Register()
    {
        // The rows are read before the callback and are then used inside it.
        List<DB_Ship> ships = DatabaseManager.Instance.GetAllShip();
        Engine.BuildAssets(() =>
        {
            Add("Prefab/UI/UIMenuWindow", Menu());
            Add("Prefab/UI/UIOptionWindow", Option());
            Add("Prefab/UI/UILevelWindow", Level());
            Add("Prefab/UI/UIShopWindow", Shop());
            Add("Prefab/UI/UIPauseWindow", Pause());
            Add("Prefab/UI/UIFailWindow", Fail());
            Add("Prefab/UI/UIWinWindow", Win());
            // Two rows that share a GameAssetPath get one model, made for the first of them; rows
            // with a null path get none.
            HashSet<string> paths = new HashSet<string>();
            foreach (DB_Ship ship in ships)
            {
                // HashSet.Add returns false for a path already seen, which skips the duplicate.
                if (ship.GameAssetPath != null && paths.Add(ship.GameAssetPath)) Add(ship.GameAssetPath, Ship(ship.GameAssetPath));
            }
            // Both planes come from the same builder and differ only in their script, which Plane
            // wires to the same kinds of parts.
            Add("Prefab/EnemyShip/plane_enemy", Plane<EnemyPlane>("plane_enemy"));
            Add("Prefab/Player/plane_player", Plane<PlaneFly>("plane_player"));
            // Three of these shells share the paodan script; only playerpaodanFollow uses
            // Followpaodan.
            Add("Prefab/Player/playerpaodan", Shell<paodan>("playerpaodan"));
            Add("Prefab/Player/planepaodan", Shell<paodan>("planepaodan"));
            Add("Prefab/Player/torpedo", Shell<paodan>("torpedo"));
            Add("Prefab/Player/playerpaodanFollow", Shell<Followpaodan>("playerpaodanFollow"));
            foreach (string name in Effects)
            {
                GameObject effect = Obj(name, null);
                // ScreenText lists every object with an enabled DestroyByTime as an "effect".
                effect.AddComponent<DestroyByTime>().m_Time = 3f;
                Add("Prefab/Player/" + name, effect);
            }
        });
        // The textures and clips are made outside the BuildAssets callback and hold nothing but a
        // name.
        Add("Textures/sign_green", new Texture { name = "sign_green" });
        Add("Textures/sign_red", new Texture { name = "sign_red" });
        foreach (string name in Sounds) Add("Sound/" + name, new AudioClip { name = name });
    }

    static void Add(string path, Object asset) { Resources.Register(path, asset); }

    /// <summary>
    /// Tween(w, 0, 2000) parks the window at (0, 2000), which OnScreen treats as off screen, so its
    /// buttons can't be pressed until the tween brings it down to (0, 0). The five buttons sit 75
    /// apart, from y = 150 down to y = -150.
    /// </summary>
    static GameObject Menu()
    {
        GameObject w = Obj("UIMenuWindow", null);
        UIMenuWindow m = w.AddComponent<UIMenuWindow>();
        m.m_pt = Tween(w, 0, 2000);
        Btn(w, "Shop", m, "OpenShop", 0, 150);
        Btn(w, "Options", m, "OpenOption", 0, 75);
        Btn(w, "Battle", m, "OpenLevel", 0, 0);
        Btn(w, "Guide", m, "OpendGuideMenu", 0, -75);
        Btn(w, "Quit", m, "QuitGame", 0, -150);
        // Left and Right start at the window's middle and slide out to x = -2000 and x = 2000, the
        // opposite way from the window.
        m.m_o1 = Tween(Obj("Left", w), 0, 0, -2000, 0);
        m.m_o2 = Tween(Obj("Right", w), 0, 0, 2000, 0);
        return w;
    }

    static GameObject Option()
    {
        GameObject w = Obj("UIOptionWindow", null);
        UIOptionWindow o = w.AddComponent<UIOptionWindow>();
        o.m_pt = Tween(w, 0, 2000);
        // Tween moved the window to its `from` point, (0, 2000). Resetting it to zero makes the
        // window start on screen, while the tween still runs from (0, 2000) to (0, 0).
        w.transform.localPosition = Vector3.zero;
        Button quality = Btn(w, "Quality", o, "ChangeQuality", 0, 150);
        // The quality level label is a child of its button, so it shares the button's position.
        o.m_Level = Label(quality.gameObject, "Level", "");
        GameObject slider = Obj("Sensitivity", w, 0, 50);
        o.m_slider = slider.AddComponent<UISlider>();
        // The slider is a button itself, and the Add and Cut buttons at x = ±150 are its children.
        // Each of them calls its own method first and then CheckSensitivity through `then`, so the
        // sensitivity is checked after every step.
        Bind(slider, o, "CheckSensitivity");
        Bind(Obj("Add", slider, 150, 0), o, "AddSlider", "CheckSensitivity");
        Bind(Obj("Cut", slider, -150, 0), o, "CutSlider", "CheckSensitivity");
        // Toggle buttons flip their UIToggle before they call ChangeSound or ChangeMusic, so the
        // handler sees the new value.
        o.m_sound = Toggle(w, "Sound", o, "ChangeSound", -100, -50);
        o.m_music = Toggle(w, "Music", o, "ChangeMusic", 100, -50);
        Btn(w, "Back", o, "Closed", 0, -150);
        return w;
    }

    /// <summary>
    /// A plain toggle, not a radio button: each press inverts its UIToggle.
    /// </summary>
    static UIToggle Toggle(GameObject parent, string name, MonoBehaviour target, string method, float x, float y)
    {
        Button button = Btn(parent, name, target, method, x, y);
        button.toggle = button.gameObject.AddComponent<UIToggle>();
        return button.toggle;
    }

    static GameObject Level()
    {
        GameObject w = Obj("UILevelWindow", null);
        UILevelWindow l = w.AddComponent<UILevelWindow>();
        GameObject frame = Obj("Frame", w);
        // The frame starts on screen and slides up to y = 2000. The stage list comes in from x =
        // -2000 and the level list from x = 2000.
        l.m_tp3 = Tween(frame, 0, 0, 0, 2000);
        l.m_lbstage = Label(frame, "Stage", "", 0, 300);
        GameObject stages = Obj("Stages", frame);
        l.m_tp2 = Tween(stages, -2000, 0);
        l.m_GridParent = stages;
        UILabel[] process = new UILabel[6];
        // Six stage buttons named "1" to "6" sit at x = -500 and y = 200, 120, 40, -40, -120,
        // -200. Because they are radio buttons, pressing one clears the UIToggle of every sibling
        // under Stages and then sets its own.
        for (int i = 0; i < 6; i++)
        {
            Button stage = Btn(stages, (i + 1).ToString(), l, "changeStage", -500, 200 - 80 * i);
            stage.toggle = stage.gameObject.AddComponent<UIToggle>();
            stage.radio = true;
            process[i] = Label(stage.gameObject, "Process", "");
        }
        // The six Process labels go into the six numbered fields in stage order.
        l.m_stage1process = process[0]; l.m_stage2process = process[1]; l.m_stage3process = process[2];
        l.m_stage4process = process[3]; l.m_stage5process = process[4]; l.m_stage6process = process[5];
        GameObject levels = Obj("Levels", frame);
        l.m_tp = Tween(levels, 2000, 0);
        GameObject panel = Obj("Panel", levels);
        l.m_panel = panel.AddComponent<UIPanel>();
        panel.AddComponent<UIScrollView>();
        // The grid lays out up to 5 entries per row in 100-pixel cells, starting from (-200, 200).
        GameObject grid = Obj("Grid", panel, -200, 200);
        UIGrid layout = grid.AddComponent<UIGrid>();
        layout.maxPerLine = 5;
        layout.cellWidth = 100;
        layout.cellHeight = 100;
        l.m_parent = grid;
        // Entry is an inactive template kept in m_prefab. Its child button calls StartGame, has a
        // 90 × 90 collider and a label, and carries six mark sprites that start with alpha 0 and
        // fill 1.
        GameObject entry = Off(Obj("Entry", grid));
        l.m_prefab = entry;
        Button start = Btn(entry, "Button", l, "StartGame");
        Box(start.gameObject, 90, 90, 1, false);
        Label(start.gameObject, "Label", "");
        foreach (string mark in new[] { "lock", "1", "2", "3", "boss1", "boss2" }) Sprite(start.gameObject, mark, 0, 1);
        l.m_scrollbar = Obj("ScrollBar", frame, 400, 0).AddComponent<UIScrollBar>();
        l.m_scrollbar.alpha = 0;
        GameObject bottom = Obj("Bottom", w);
        l.m_tp4 = Tween(bottom, 0, 0, 0, -2000);
        Btn(bottom, "Back", l, "Closed", -550, -300);
        // The loading label starts inactive.
        l.m_loading = Off(Label(w, "Loading", "Loading...").gameObject);
        return w;
    }

    static GameObject Shop()
    {
        GameObject w = Obj("UIShopWindow", null);
        UIShopWindow s = w.AddComponent<UIShopWindow>();
        GameObject p = Obj("Panel", w);
        // Only the panel slides in from (0, 2000). Every label and button hangs from the panel, so
        // all of them move with it.
        s.m_pt = Tween(p, 0, 2000);
        s.m_money = Label(p, "Money", "", 500, 300);
        s.m_name = Label(p, "Name", "", 0, 250);
        s.m_price = Label(p, "Price", "", 0, 200);
        // Each stat row pairs a value at x = -100, its price at x = 100 and its upgrade button at
        // x = 200, on rows y = 100, 50, 0 and -50.
        s.m_armor = Label(p, "Armor", "", -100, 100);
        s.m_speed = Label(p, "Speed", "", -100, 50);
        s.m_damage = Label(p, "Damage", "", -100, 0);
        s.m_reload = Label(p, "Reload", "", -100, -50);
        s.m_armorprice = Label(p, "ArmorPrice", "", 100, 100);
        s.m_speedprice = Label(p, "SpeedPrice", "", 100, 50);
        s.m_damageprice = Label(p, "DamagePrice", "", 100, 0);
        s.m_reloadprice = Label(p, "ReloadPrice", "", 100, -50);
        s.m_message = Label(p, "Message", "", 0, -150);
        Btn(p, "UpgradeArmor", s, "UpgradeArmor", 200, 100);
        Btn(p, "UpgradeSpeed", s, "UpgradeSpeed", 200, 50);
        Btn(p, "UpgradeDamage", s, "UpgradeDamage", 200, 0);
        Btn(p, "UpgradeReload", s, "UpgradeReload", 200, -50);
        Btn(p, "Previous", s, "PreviousShip", -400, 0);
        Btn(p, "Next", s, "NextShip", 400, 0);
        Btn(p, "Buy", s, "BuyShip", -100, -250);
        Btn(p, "Choose", s, "ChooseShip", 100, -250);
        Btn(p, "Back", s, "Closed", -550, -300);
        // The ship stand hangs from the window, not the panel, so it stays at (0, -200) while the
        // panel slides.
        s.m_showparent = Obj("Stand", w, 0, -200);
        return w;
    }

    static GameObject Pause()
    {
        GameObject w = Obj("UIPauseWindow", null);
        UIPauseWindow p = w.AddComponent<UIPauseWindow>();
        p.m_pt = Tween(w, 0, 2000);
        // As in Option, the window starts at the middle of the screen even though its tween starts
        // from (0, 2000).
        w.transform.localPosition = Vector3.zero;
        Label(w, "Title", "PAUSE", 0, 100);
        Btn(w, "Continue", p, "ContinueGame", 0, 0);
        Btn(w, "Quit", p, "QuitGame", 0, -100);
        return w;
    }

    static GameObject Fail()
    {
        // The fail and win windows have no tween, so they stay where they are put.
        GameObject w = Obj("UIFailWindow", null);
        UIFailWindow f = w.AddComponent<UIFailWindow>();
        Label(w, "Title", "DEFEAT", 0, 150);
        f.m_rewardmoney = Label(w, "Money", "", 0, 50);
        f.m_rewardkill = Label(w, "Kill", "", 0, 0);
        Btn(w, "Back", f, "Closed", 0, -150);
        return w;
    }

    static GameObject Win()
    {
        GameObject w = Obj("UIWinWindow", null);
        UIWinWindow v = w.AddComponent<UIWinWindow>();
        Label(w, "Title", "VICTORY", 0, 200);
        // The three stars start with alpha 0 and fill 1.
        v.m_star1 = Sprite(w, "Star1", 0, 1, -100, 100);
        v.m_star2 = Sprite(w, "Star2", 0, 1, 0, 100);
        v.m_star3 = Sprite(w, "Star3", 0, 1, 100, 100);
        v.m_rewardmoney = Label(w, "Money", "", 0, 0);
        v.m_rewardkill = Label(w, "Kill", "", 0, -50);
        Btn(w, "Back", v, "Closed", 0, -150);
        return w;
    }

    /// <summary>
    /// A ship model: PlaneBirth, FollowPao, guns L1, L2, R1, R2 (each with an inactive "Fire"), a
    /// body collider, a slight bob; the bosses carry the Boss label.
    /// </summary>
    static GameObject Ship(string path)
    {
        // The model is named after the last part of its path, so "A/B/C" gives "C"; a path without
        // '/' keeps its whole name.
        GameObject ship = Obj(path.Substring(path.LastIndexOf('/') + 1), null);
        // The body box is 8 × 6 × 28, with its centre raised to y = 3.
        Box(ship, 8, 6, 28, false, 3);
        ShipRotation bob = ship.AddComponent<ShipRotation>();
        bob.m_ChangePY = 0.01f;
        bob.m_ChangeRX = 0.05f;
        bob.m_ChangeRZ = 0.05f;
        // ScreenText treats any object with a PlaneBirth child as a ship model.
        Obj("PlaneBirth", ship, 0, 8, -6);
        Obj("FollowPao", ship, 0, 6, 10);
        for (int i = 1; i <= 2; i++)
        {
            // With i = 1 and 2 the guns sit at z = -8 and z = 8, on x = -4 for L and x = 4 for R,
            // each holding an inactive Fire. Their two-letter names are what ScreenText looks for
            // when it prints the guns line.
            Off(Obj("Fire", Obj("L" + i, ship, -4, 4, 16 * i - 24)));
            Off(Obj("Fire", Obj("R" + i, ship, 4, 4, 16 * i - 24)));
        }
        // Only paths containing Ship105 or Ship106 get the boss label, 12 above the deck.
        if (path.Contains("Ship105") || path.Contains("Ship106")) Obj("BossLabel", ship, 0, 12, 0).AddComponent<Boss>();
        return ship;
    }

    /// <summary>A plane: its script, exhaust fires, a shell template, a trigger body.</summary>
    static GameObject Plane<T>(string name) where T : MonoBehaviour
    {
        GameObject plane = Obj(name, null);
        MonoBehaviour fly = plane.AddComponent<T>();
        // A trigger box with a kinematic, gravity-free body.
        Box(plane, 20, 10, 20, true);
        Body(plane);
        // Two inactive exhaust fires sit behind the plane, and an inactive "paodan" shell rides
        // along as the template it fires.
        GameObject l = Off(Obj("FireL", plane, -3, 0, -5));
        GameObject r = Off(Obj("FireR", plane, 3, 0, -5));
        GameObject shell = Off(Shell<paodan>("paodan"));
        shell.transform.parent = plane.transform;
        // Register calls this builder only with EnemyPlane or PlaneFly, so the else branch always
        // gets a PlaneFly.
        if (fly is EnemyPlane) { EnemyPlane e = (EnemyPlane)fly; e.m_paodan = shell; e.FireObjL = l; e.FireObjR = r; }
        else { PlaneFly p = (PlaneFly)fly; p.m_paodan = shell; p.FireObjL = l; p.FireObjR = r; }
        return plane;
    }

    /// <summary>A shell, missile or torpedo: its script and a trigger box.</summary>
    public static GameObject Shell<T>(string name) where T : MonoBehaviour
    {
        // Also used by Scenes for the shell templates. Each shell gets only its script and a 2 × 2
        // × 2 trigger box, with no Rigidbody.
        GameObject shell = Obj(name, null);
        shell.AddComponent<T>();
        Box(shell, 2, 2, 2, true);
        return shell;
    }
}
