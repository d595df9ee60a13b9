using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Battles run inside the test through the host's start, so that the test can reach into the scene
/// at the right moment: take a plane's target away, change a wave or a waypoint before the ships
/// come, remove a wreck.
/// </summary>
public class InProcessTests
{
    /// <summary>Types the keys, then starts the level; returns once its battle scene is built, before
    /// its scripts start. The log gathers what the game prints.</summary>
    static StringBuilder Load(int level, params string[] keys)
    {
        StringBuilder log = new StringBuilder();
        // As in a new run, the menu opens first (a later load in the same run opens the shop).
        MainLogic.m_first = true;
        Program.Start(new Host().Data, 1);
        Engine.Log = line => log.AppendLine(line);
        foreach (string command in keys.Concat(BattleTests.Start(level).SkipLast(1)))
        {
            Program.Command(command);
        }
        for (int frame = 0; frame < 500 && Application.loadedLevelName != "sence1"; frame++)
        {
            Engine.Frame();
        }
        return log;
    }

    [Fact]
    public void APlaneWhoseTargetIsRemovedWhileClosingInLooksForAnother()
    {
        StringBuilder log = Load(1, "key F11");
        PlaneFly plane = null;
        for (int frame = 0; frame < 2300 && plane == null; frame++)
        {
            Engine.Frame();
            plane = Engine.SceneObjects.Select(go => go.GetComponent<PlaneFly>())
                .FirstOrDefault(p => p != null && p.FlyState == PlaneFly.PlaneFlyState.LookAt);
        }
        Assert.NotNull(plane);
        foreach (GameObject ship in NewEnemy.m_EnemyList.ToArray())
        {
            Object.DestroyImmediate(ship);
        }
        Engine.Run(0.1f);
        Assert.NotEqual(PlaneFly.PlaneFlyState.LookAt, plane.FlyState);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void WavesOfUnevenSharesSpawnJustTheDaysCount()
    {
        StringBuilder log = Load(2, "key F12");
        // The rows are cached for the run; level 2 is no other test's.
        EnemyData.InitDayRefrensh();
        List<DB_DayRefresh> waves = EnemyData.GetAllDay().Values.Where(r => r.Day == 2).OrderBy(r => r.Id).ToList();
        waves[0].RefreshCount = 10;
        waves[0].RefreshRule = "101,33,102,33,103,34";
        waves[1].RefreshCount = 12;
        waves[1].RefreshRule = "101,95,5,5";
        Engine.Run(14);
        Assert.Equal(22, EnemyData.EnemyCount);
        Assert.Equal(22, NewEnemy.m_EnemyList.Count);
        Assert.Equal(4, NewEnemy.m_EnemyList.Count(ship => ship.name == "102"));
        Assert.Single(NewEnemy.m_EnemyList, ship => ship.name == "5");
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void AShipWithASingleWaypointTakesItAgain()
    {
        StringBuilder log = Load(1);
        enemy template = Engine.SceneObjects.Select(go => go.GetComponent<NewEnemy>()).First(n => n != null).m_enemy.GetComponent<enemy>();
        GameObject only = template.m_targetList[0];
        template.m_targetList = new List<GameObject> { only };
        Engine.Run(4);
        GameObject ship = NewEnemy.m_EnemyList[0];
        ship.transform.position = only.transform.position;
        Engine.Run(1);
        Assert.True(ship);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ABossLabelGoesWithItsWreckAndAShipWithoutBobHoldsItsHeight()
    {
        Load(10, "key F12");
        Engine.Run(20);
        ShipRotation bob = GameObject.Find("Main Camera/player").GetComponentInChildren<ShipRotation>();
        bob.m_ChangePY = 0;
        Transform model = bob.transform;
        float y = model.localPosition.y;
        Engine.Run(5);
        Assert.InRange(model.localPosition.y, y - 0.001f, y + 0.001f);
        GameObject boss = NewEnemy.m_EnemyList.Single(ship => ship.GetComponentInChildren<Boss>() != null);
        System.Predicate<GameObject> label = go => go.GetComponent<GUIText>() != null && go.GetComponent<GUIText>().text == "Boss";
        Assert.Single(Engine.SceneObjects, label);
        Object.DestroyImmediate(boss);
        Engine.Frame();
        Assert.DoesNotContain(Engine.SceneObjects, label);
    }
}
