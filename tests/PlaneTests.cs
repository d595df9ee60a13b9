using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's carrier planes, run inside the test through the host's start, so that a plane's
/// target can be taken away at the moment it closes in.
/// </summary>
public class PlaneTests
{
    [Fact]
    public void APlaneWhoseTargetIsRemovedWhileClosingInLooksForAnother()
    {
        StringBuilder log = new StringBuilder();
        Program.Start(new Host().Data, 1);
        Engine.Log = line => log.AppendLine(line);
        foreach (string command in new[] { "key F11" }.Concat(BattleTests.Start(1)))
        {
            Program.Command(command);
        }
        PlaneFly plane = null;
        for (int frame = 0; frame < 2000 && plane == null; frame++)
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
}
