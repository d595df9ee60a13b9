/*
 * Registers three scene builders under the names the game loads. Each builder makes its scene's
 * objects, and both battle names share Battle, which adds the guide's panels only for "guide".
 * Battle puts together spawn points, the enemy template, the camera that carries the player, sky
 * and sea, walls and the HUD, and passes the objects it made along so that later steps can wire
 * them into scripts. Buttons lists every button in the current scene for the click command.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// The three scenes: "Sence_Menu" (MainLogic and the UI root), "sence1" (the battle) and "guide"
/// (the battle with ship 99 and the guide's panels).
/// </summary>
public static class Scenes
{
    /// <summary>Walls stand at ±Wall; the spawn ring (radius Ring) keeps 13 of its 16 points 200 from
    /// the player wherever it sails inside them, more than a wave's 5 ships.</summary>
    const float Wall = 350, Ring = 250;

    public static void Register()
    {
        // These names must match the scene names passed to Engine.LoadLevel.
        Engine.RegisterScene("Sence_Menu", Menu);
        Engine.RegisterScene("sence1", () => Battle(false));
        Engine.RegisterScene("guide", () => Battle(true));
    }

    static void Menu()
    {
        // The menu scene holds only the UI root and MainLogic; its SqlUpdate1 label starts empty.
        UIRoot();
        GameObject logic = Obj("MainLogic", null);
        MainLogic main = logic.AddComponent<MainLogic>();
        main.m_sqllabel = Label(logic, "SqlUpdate1", "");
    }

    static void Battle(bool guide)
    {
        GameObject ui = UIRoot();
        // Start runs in the order made: the waves are counted before the window shows the target
        // counter, and the window places the player's ship before LookAtTargety looks for the guns.
        Enemies();
        GameObject w = Obj("UIPlayWindow", ui);
        UIPlayWindow play = w.AddComponent<UIPlayWindow>();

        // The camera carries the player's move script, a 12 × 20 × 30 collider, an inactive shield
        // and the "player" object that holds the aim targets.
        GameObject cam = Obj("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Skybox skybox = cam.AddComponent<Skybox>();
        move logic = cam.AddComponent<move>();
        Box(cam, 12, 20, 30, false);
        // Not kinematic: the walls stop the ship.
        Body(cam).isKinematic = false;
        logic.m_shield = Off(Obj("shield", cam));
        GameObject player = Obj("player", cam);
        LookAtTargety aim = player.AddComponent<LookAtTargety>();
        // The aim targets sit 100 units to the right and left of the player.
        aim.m_target = Obj("Right", player, 100, 0, 0);
        aim.m_target2 = Obj("Left", player, -100, 0, 0);
        // An inactive planepaodan template rides under the player.
        Off(Prefabs.Shell<paodan>("planepaodan")).transform.parent = player.transform;

        Obj("Other", null);
        List<Material> skies = new List<Material>();
        // Skies and seas share an order (night, day, sunset), and only the night sea starts
        // active, matching skies[0].
        foreach (string name in new[] { "Night Sky", "Day Sky", "Sunset Sky" }) skies.Add(new Material { name = name });
        skybox.material = skies[0];
        List<GameObject> seas = new List<GameObject>();
        GameObject water = Obj("Nighttime Water", null, 0, -1, 0);
        // Only the night water has a collider: a 4000 × 4000 trigger at y = -1.
        Box(water, 4000, 1, 4000, true);
        seas.Add(water);
        seas.Add(Off(Obj("Daytime Water", null, 0, -1, 0)));
        seas.Add(Off(Obj("Sunset Water", null, 0, -1, 0)));
        t switcher = Obj("t", null).AddComponent<t>();
        switcher.m_skybox = skybox;
        switcher.m_listsky = skies;
        switcher.m_listsea = seas;
        Walls();
        Obj("FPS", null).AddComponent<ShowFPS>();
        Hud(w, play, logic, player, skies, skybox, switcher);
        if (guide) Guide(ui);
    }

    static void Walls()
    {
        // Each row holds x, z and yaw. Two walls stand at z = ±350, and the two at x = ±350 are
        // turned 90°. Every wall is 2 × 350 + 20 = 720 long, so it runs 10 past each corner.
        float[,] at = { { 0, Wall, 0 }, { 0, -Wall, 0 }, { Wall, 0, 90 }, { -Wall, 0, 90 } };
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = Obj("Cube" + (i + 1), null, at[i, 0], 0, at[i, 1]);
            // The walls are tagged "Scene". Each carries a hidden HitMarker renderer that HitPoint
            // holds.
            wall.tag = "Scene";
            wall.transform.localEulerAngles = new Vector3(0, at[i, 2], 0);
            Box(wall, 2 * Wall + 20, 100, 10, false);
            GameObject marker = Obj("HitMarker", wall);
            Renderer r = marker.AddComponent<Renderer>();
            r.material = new Material { name = "HitMarker" };
            r.enabled = false;
            wall.AddComponent<HitPoint>().m_obj = marker;
        }
    }

    static void Enemies()
    {
        GameObject root = Obj("NewEnemy", null);
        NewEnemy spawner = root.AddComponent<NewEnemy>();
        for (int i = 0; i < 16; i++)
        {
            // The spawn points are 22.5° apart on the ring; i = 4 gives (0, 0, 250).
            float a = i * Mathf.PI / 8;
            spawner.mTran.Add(Obj("P" + (i + 1), root, Ring * Mathf.Cos(a), 0, Ring * Mathf.Sin(a)).transform);
        }
        List<GameObject> waypoints = new List<GameObject>();
        GameObject points = Obj("Waypoints", null);
        for (int i = 0; i < 8; i++)
        {
            // Eight waypoints lie 45° apart at radius 150. Each is tagged "Finish" and has a 20 ×
            // 20 × 20 trigger.
            float a = i * Mathf.PI / 4;
            GameObject p = Obj("W" + (i + 1), points, 150 * Mathf.Cos(a), 0, 150 * Mathf.Sin(a));
            p.tag = "Finish";
            Box(p, 20, 20, 20, true);
            waypoints.Add(p);
        }
        // The inactive enemy template has a kinematic body, a hull child tagged "enemy" with a
        // trigger, flags, a boom and inactive fires.
        GameObject e = Off(Obj("Enemy", root));
        enemy script = e.AddComponent<enemy>();
        Body(e);
        GameObject hull = Obj("enemy", e);
        hull.tag = "enemy";
        Box(hull, 12, 20, 30, true);
        script.m_fire = Off(Obj("fire", e, 0, 5, 0));
        script.m_fire.AddComponent<DestroyByTime>().m_Time = 5f;
        // The fire's 5-second timer is added disabled, so ScreenText doesn't print it as an
        // effect.
        script.m_fire.GetComponent<DestroyByTime>().enabled = false;
        script.m_boom = Obj("boom", e, 0, 5, 0);
        script.mFire2 = Off(Obj("fire2", e, 0, 5, 0));
        script.m_flag1 = Obj("flag1", e, 0, 15, 0);
        script.m_flag2 = Obj("flag2", e, 0, 15, -5);
        // The enemy's shell template is an inactive child, so it moves with the enemy.
        script.m_paodan = Off(Prefabs.Shell<paodan>("paodan"));
        script.m_paodan.transform.parent = e.transform;
        script.m_targetList = waypoints;
        spawner.m_enemy = e;
    }

    /// <summary>The battle's buttons and labels: the fire, missile, torpedo and shield buttons with
    /// their cooldown sweeps, steering, pause, the target counter and the sky and sea switcher.</summary>
    static void Hud(GameObject w, UIPlayWindow play, move logic, GameObject player, List<Material> skies, Skybox skybox, t switcher)
    {
        play.m_logic = logic;
        play.m_PlayerParent = player;
        play.m_SkyBox = skies;
        play.m_camerabox = skybox;
        play.m_loading = Label(w, "Loading", "Loading...").gameObject;
        play.m_map = Off(Obj("Map", w, 500, 250));
        GameObject top = Obj("Top", w);
        // The top and bottom bars start 2000 off screen, so their buttons aren't pressable until
        // their tweens bring them in.
        play.m_tp2 = Tween(top, 0, 2000);
        play.m_enemy = Label(top, "Target", "", 0, 320);
        Btn(top, "Pause", play, "Pause", 600, 320);
        Btn(top, "Sky", switcher, "ChangeSky", 450, 320);
        Btn(top, "Sea", switcher, "ChangeSea", 500, 320);
        GameObject bottom = Obj("Bottom", w);
        play.m_tp1 = Tween(bottom, 0, -2000);
        Button steer = Btn(bottom, "Steer", play, "BtPress", -500, -250);
        // Release is a child of Steer at the same spot, so pressing and releasing are separate
        // buttons.
        Btn(steer.gameObject, "Release", play, "BtRelease");
        Button fire = Btn(bottom, "Fire", play, "Fire", 550, -250);
        // Each Sweep adds a disabled 80 × 80 blocker collider; while that blocker is enabled, the
        // button can't be pressed.
        play.m_spfire = Sweep(fire);
        Button missile = Btn(bottom, "Missile", play, "FireFollow", 450, -250);
        play.m_spfirefollow = Sweep(missile);
        play.FollowFireButton = missile.gameObject;
        Button torpedo = Btn(bottom, "Torpedo", play, "Torpedo", 350, -250);
        play.m_spfireTorpedo = Sweep(torpedo);
        play.mTorpedoLabel = Label(torpedo.gameObject, "Count", "");
        play.mTorpedoButton = torpedo.gameObject;
        Button shield = Btn(bottom, "Shield", play, "Invincible", 250, -250);
        play.m_spfireInvincible = Sweep(shield);
        play.mLabel = Label(shield.gameObject, "Count", "");
        play.mInvincibleButtom = shield.gameObject;
    }

    static void Guide(GameObject ui)
    {
        GameObject g = Obj("UIGuide", ui);
        string[] texts = { "Hold Steer and touch a side of the screen to turn", "Fire shoots from both sides",
            "Missiles find their own target", "A shield keeps every hit off for a while", "Sink every ship to win" };
        // The five panels all sit at y = 200 and go into mGuideObj in the same order as the texts.
        g.AddComponent<UIGuide>().mGuideObj = texts.Select((text, i) =>
        {
            GameObject panel = Obj("Panel" + (i + 1), g, 0, 200);
            panel.AddComponent<UIPanel>();
            Label(panel, "Text", text);
            return panel;
        }).ToArray();
    }

    /// <summary>Every button of the scene, in the order the objects were made.</summary>
    public static IEnumerable<Button> Buttons()
    {
        // Objects without a Button component are dropped.
        return Engine.SceneObjects.Select(go => go.GetComponent<Button>()).Where(b => b != null);
    }
}
