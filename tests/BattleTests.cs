/*
 * Plays the game through a Host from scripted commands (key presses, clicks, touches, timed waits
 * and show dumps) and checks the text each run returns and the preferences it leaves saved. Start
 * builds the command list that reaches a level, and each test appends its own steps. Most tests
 * split the returned text at "scene " and index the pieces in the order those markers appear,
 * piece 0 being the text before the first. One Host may run several times, and a later run sees
 * what an earlier one saved.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 7-10 and 12: the battle, the win, the defeat, the pause and the scene's parts.</summary>
public class BattleTests
{
    /// <summary>
    /// Prefix of the label lines for the play window's top bar; the tests append the rest of the
    /// path and the text, such as "Target: Target : 0/2".
    /// </summary>
    const string Top = "label UI Root/Camera/UI/UIPlayWindow/Top/";

    /// <summary>Commands that open level select, switch to the level's stage and start it.</summary>
    public static string[] Start(int level, params string[] then)
    {
        string ui = "\"UI Root/Camera/UI/UILevelWindow(Clone)/Frame/";
        return new[] { "wait 2", "click OpenLevel", "wait 2", "click changeStage " + ui + "Stages/" + (level / 21 + 1) + "\"",
            "wait 1", "click StartGame " + ui + "Levels/Panel/Grid/" + level.ToString("000") + "/Button\"", "wait 6" }
            .Concat(then).ToArray();
    }

    /// <summary>
    /// Reads the first "player: health=" figure in the text, sign included; with no such line the
    /// group is empty and int.Parse throws, failing the test.
    /// </summary>
    static int Health(string show)
    {
        return int.Parse(Regex.Match(show, @"player: health=(-?\d+)").Groups[1].Value);
    }

    [Fact]
    public void ShipsSailFireAndSink()
    {
        Host host = new Host();
        // Splitting at "scene sence1" puts the dumps at indexes 1 to 3: before firing, right after
        // the two fire clicks, and ten seconds later.
        string[] output = host.Run(new[] { "key F11" }.Concat(Start(1, "show", "click Fire", "click FireFollow", "show",
            "wait 10", "show")).ToArray()).Split("scene sence1");
        Assert.Contains(Top + "Target: Target : 0/2", output[1]);
        Assert.Equal(2, Regex.Matches(output[1], "enemy 101: ").Count);
        Assert.Contains("planes playerPlane", output[1]);
        Assert.Contains("shells playerpaodan: 4", output[2]);
        Assert.Contains("shells playerpaodanFollow: 1", output[2]);
        Assert.Matches("enemy 101: .* fire", output[3]);
        Assert.True(Health(output[3]) < 400);
    }

    [Fact]
    public void SinkingTheLastShipWinsStarsOpensTheNextLevelAndPays()
    {
        Host host = new Host();
        string output = host.Run(new[] { "key F11" }.Concat(Start(1, "wait 18", "show", "wait 10", "show")).ToArray());
        Assert.Contains("window UIWinWindow(Clone)", output);
        Assert.Contains(Top + "Target: Target : 2/2", output);
        Assert.Contains("UIWinWindow(Clone)/Money: 120", output);
        Assert.Contains("UIWinWindow(Clone)/Kill: 2", output);
        Assert.Contains("player: health=", output);
        Assert.DoesNotContain("Exception", output);
        // Adding 6 skips the "scene " marker itself, so the last piece must begin with the menu
        // scene's name followed by its shop window.
        Assert.StartsWith("Sence_Menu\nwindow UIShopWindow(Clone)", output.Substring(output.LastIndexOf("scene ") + 6));
        var prefs = host.Prefs();
        Assert.Equal("3", prefs["Level1"]);
        Assert.Equal("0", prefs["Level2"]);
        Assert.Equal("120", prefs["MyMoney"]);
        // Won again, the level pays again and leaves the stars of the level after it.
        host.SetPref("Level2", 2);
        host.Run(new[] { "key F11" }.Concat(Start(1, "wait 28")).ToArray());
        prefs = host.Prefs();
        Assert.Equal("2", prefs["Level2"]);
        // The second run starts from the 120 saved by the first, so paying 120 again gives 240.
        Assert.Equal("240", prefs["MyMoney"]);
    }

    [Fact]
    public void SunkPlayerGetsFiftyCoinsAndReturnsToTheMenu()
    {
        Host host = new Host();
        // No key is sent before Start here, and within 80 seconds the player is sunk; the second
        // dump, nine seconds on, is in the menu scene.
        string output = host.Run(Start(1, "wait 80", "show", "wait 9", "show"));
        string[] shows = output.Split("scene ");
        Assert.Contains("window UIFailWindow(Clone)", shows[1]);
        Assert.Contains("UIFailWindow(Clone)/Money: 50", shows[1]);
        Assert.Contains("UIFailWindow(Clone)/Kill: 0", shows[1]);
        Assert.Matches("player: health=-?0/180", shows[1]);
        Assert.StartsWith("Sence_Menu", shows[2]);
        Assert.Equal("50", host.Prefs()["MyMoney"]);
    }

    [Fact]
    public void PauseStopsTheGameUntilContinuedAndQuitsToTheMenu()
    {
        Host host = new Host();
        string[] shows = host.Run(Start(1, "click Pause", "show", "wait 3", "show", "click ContinueGame", "wait 3",
            "show", "click Pause", "click QuitGame", "wait 3", "show")).Split("scene ");
        Assert.Contains("window UIPauseWindow(Clone)", shows[1]);
        // The greedy .* stops at the line end, so this takes the last z= figure on the first
        // player line; it must stay put while paused and change once play resumes.
        string z = Regex.Match(shows[1], @"player: .* z=(-?\d+)").Groups[1].Value;
        Assert.Equal(z, Regex.Match(shows[2], @"player: .* z=(-?\d+)").Groups[1].Value);
        Assert.NotEqual(z, Regex.Match(shows[3], @"player: .* z=(-?\d+)").Groups[1].Value);
        Assert.StartsWith("Sence_Menu", shows[4]);
    }

    [Fact]
    public void SteeringTurnsTowardTheTouchedSideBySensitivity()
    {
        Host host = new Host();
        // Touch x 1100 with a 3-second press steers one way, then touch x 100 with a 1-second
        // press steers back; each press ends with BtRelease before the dump.
        string[] steer = { "touch 1100", "click BtPress", "wait 3", "click BtRelease", "wait 1", "show",
            "touch 100", "click BtPress", "wait 1", "click BtRelease", "show" };
        string[] shows = host.Run(Start(1, steer)).Split("scene ");
        int right = int.Parse(Regex.Match(shows[1], @"heading=(\d+)").Groups[1].Value);
        int left = int.Parse(Regex.Match(shows[2], @"heading=(\d+)").Groups[1].Value);
        Assert.InRange(right, 100, 179);
        Assert.InRange(left, right - 51, right - 49);
        host.SetPref("FirstOpen", 1);
        // The appended line is in the tab-separated float format that PlayerPrefs.Load parses; the
        // same steering must then give about half the heading, for example right 150 allows 73 to
        // 77.
        System.IO.File.AppendAllText(System.IO.Path.Combine(host.Data, "playerprefs.txt"), "f\tSensitivity\t0.2\n");
        shows = host.Run(Start(1, steer)).Split("scene ");
        Assert.InRange(int.Parse(Regex.Match(shows[1], @"heading=(\d+)").Groups[1].Value), right / 2 - 2, right / 2 + 2);
    }

    [Fact]
    public void ShieldAndTorpedoButtonsFollowTheShipsCounts()
    {
        Host host = new Host();
        string first = host.Run(Start(1, "show"));
        Assert.Contains("button Invincible:", first);
        Assert.DoesNotContain("button Torpedo:", first);
        // A plain run shows the shield button but no torpedo button; after F3 the torpedo button
        // appears with a count of 1, and using both removes both buttons.
        string output = host.Run(new[] { "key F3" }.Concat(Start(1, "show", "click Torpedo", "click Invincible", "wait 1",
            "show")).ToArray());
        string[] shows = output.Split("scene sence1");
        Assert.Contains("button Torpedo:", shows[1]);
        Assert.Contains("Bottom/Torpedo/Count: 1", shows[1]);
        Assert.Contains("shells playerpaodan: 1", shows[2]);
        Assert.DoesNotContain("button Torpedo:", shows[2]);
        Assert.DoesNotContain("button Invincible:", shows[2]);
        Assert.Contains(" shield", shows[2]);
    }

    [Fact]
    public void AtMostFiveShipsSailAtOnceAndTheRestWait()
    {
        Host host = new Host();
        // Level 100 lies on stage 5 by Start's arithmetic; twelve seconds in, the target total
        // must exceed five while exactly five lines begin with "enemy ", each counted by its
        // preceding newline.
        string output = host.Run(new[] { "key F12", "key F10" }.Concat(Start(100, "wait 12", "show")).ToArray());
        string show = output.Substring(output.LastIndexOf("scene "));
        Assert.Contains(Top + "Target: Target : 0/", show);
        int total = int.Parse(Regex.Match(show, @"Target : 0/(\d+)").Groups[1].Value);
        Assert.True(total > 5);
        Assert.Equal(5, Regex.Matches(show, "\nenemy ").Count);
    }

    [Fact]
    public void SceneParts()
    {
        Host host = new Host();
        string[] shows = host.Run(new[] { "key F12" }.Concat(Start(10, "show", "click ChangeSky", "click ChangeSea",
            "wait 20", "show")).ToArray()).Split("scene ");
        Assert.Matches("gui: (49|50)\n", shows[1]);
        Assert.Contains("guns: L1=275 R1=85 L2=265 R2=95", shows[1]);
        Assert.Contains("sky: Night Sky", shows[1]);
        Assert.Contains("sky: Day Sky", shows[2]);
        Assert.Contains("sea: Daytime Water", shows[2]);
        Assert.DoesNotContain("sea: Nighttime Water", shows[2]);
        // Compares the first model line of each dump; a dump with none gives an empty value, so
        // two such dumps would compare equal and fail.
        Assert.NotEqual(Regex.Match(shows[1], "model .*").Value, Regex.Match(shows[2], "model .*").Value);
        Assert.Contains("guitext: Boss", shows[2]);
        Assert.Contains("enemy 105", shows[2]);
        // Sailing on, the ship meets the wall ahead: its hit marker pulses, and fades once it turns away.
        shows = host.Run(Start(1, "wait 54", "show", "touch 1200", "click BtPress", "wait 3", "click BtRelease",
            "wait 2", "show")).Split("scene ");
        // The alpha must read 0.1 to 0.9 at its first decimal after 54 seconds, then exactly 0 or
        // -0 once the turn has carried the ship off.
        Assert.Matches(@"marker Cube1: alpha=0\.[1-9]", shows[1]);
        Assert.Matches(@"marker Cube1: alpha=-?0\n", shows[2]);
        // A missile's hit leaves an explosion that removes itself in time.
        shows = host.Run(new[] { "key F3" }.Concat(Start(1, "click FireFollow", "wait 4", "show", "wait 4", "show")).ToArray())
            .Split("scene ");
        Assert.Contains("effect boom(Clone)", shows[1]);
        Assert.DoesNotContain("effect boom(Clone)", shows[2]);
    }

    [Fact]
    public void GuideShowsItsPanelsOneAfterAnotherOverAWaveThenTheMenu()
    {
        Host host = new Host();
        string[] shows = host.Run("wait 2", "click OpendGuideMenu", "wait 4", "show", "wait 10", "show", "wait 45", "show")
            .Split("scene ");
        Assert.StartsWith("guide", shows[1]);
        // A first run has read no level yet: the guide still gets level 1's wave.
        Assert.Contains(Top + "Target: Target : 0/2", shows[1]);
        Assert.Contains("model Trainer", shows[1]);
        Assert.Contains("button Torpedo:", shows[1]);
        Assert.Contains("UIGuide/Panel1/", shows[1]);
        Assert.DoesNotContain("UIGuide/Panel2/", shows[1]);
        Assert.Contains("UIGuide/Panel2/", shows[2]);
        Assert.DoesNotContain("UIGuide/Panel1/", shows[2]);
        Assert.StartsWith("Sence_Menu\nwindow UIMenuWindow(Clone)", shows[3]);
    }
}
