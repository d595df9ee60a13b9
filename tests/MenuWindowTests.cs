/*
 * Drives the options window and level select through Host, each test in a fresh data folder,
 * checking the printed show output and the save. Waits let a window open or close before the next
 * click or show.
 */
using Xunit;

/// <summary>Jobs 4 and 5: the options window and level select.</summary>
public class MenuWindowTests
{
    const string Grid = "UI Root/Camera/UI/UILevelWindow(Clone)/Frame/Levels/Panel/Grid/";
    /// <summary>
    /// Opens a double quote that each changeStage command closes after the stage number, so the
    /// path with its spaces goes as one argument.
    /// </summary>
    const string Stages = "\"UI Root/Camera/UI/UILevelWindow(Clone)/Frame/Stages/";

    [Fact]
    public void OptionsStepQualityKeepSensitivityAboveAFloorAndMuteMusicAtOnce()
    {
        Host host = new Host();
        // From the default quality 5, shown as Fantastic, two clicks show Fast then Good, saved as
        // 3; five CutSlider clicks from the default 0.4 must leave 0.1, no lower.
        string output = host.Run("wait 1.5", "click OpenOption", "wait 1", "click ChangeQuality", "show",
            "click ChangeQuality", "show", "click CutSlider", "click CutSlider", "click CutSlider",
            "click CutSlider", "click CutSlider", "click ChangeMusic", "show", "click Closed", "wait 3", "show");
        Assert.Contains("Quality/Level: Fast", output);
        Assert.Contains("Quality/Level: Good", output);
        Assert.Contains("music: menu volume=0", output);
        Assert.Contains("Sensitivity: 0.1", output);
        // The last show, after closing and waiting, still ends on volume 0, so the mute outlasts
        // the window.
        Assert.EndsWith("music: menu volume=0\n", output);
        Assert.Contains("window UIMenuWindow(Clone)", output.Substring(output.LastIndexOf("scene ")));
        var prefs = host.Prefs();
        Assert.Equal("3", prefs["QualityLevel"]);
        Assert.Equal("0.1", prefs["Sensitivity"]);
        Assert.Equal("0", prefs["Music"]);
        Assert.Equal("1", prefs["Sound"]);
    }

    [Fact]
    public void QualityWrapsBackToFastAfterFantastic()
    {
        Host host = new Host();
        string output = host.Run("wait 1.5", "click OpenOption", "wait 1", "show");
        Assert.Contains("Quality/Level: Fantastic", output);
        // The second run reuses the save, whose quality the first run left alone, so one click
        // from Fantastic wraps to Fast.
        output = host.Run("wait 1.5", "click OpenOption", "wait 1", "click ChangeQuality", "show");
        Assert.Contains("Quality/Level: Fast", output);
    }

    [Fact]
    public void LevelSelectShowsLocksBossesAndStagesAndStartsAnOpenLevel()
    {
        Host host = new Host();
        // Level 002 is locked in a new save, so clicking it reports no StartGame button and starts
        // nothing; only the open 001 loads the battle scene.
        string output = host.Run("wait 1.5", "click OpenLevel", "wait 1.5", "show",
            "click StartGame \"" + Grid + "002/Button\"",
            "click changeStage " + Stages + "2\"", "wait 1", "show",
            "click changeStage " + Stages + "1\"", "wait 1",
            "click StartGame \"" + Grid + "001/Button\"", "wait 1.5", "show", "wait 1", "show");
        Assert.Contains(Grid + "001/Button/lock: alpha=0", output);
        Assert.Contains(Grid + "002/Button/lock: alpha=1", output);
        Assert.Contains(Grid + "010/Button/boss1: alpha=1", output);
        Assert.Contains(Grid + "020/Button/boss2: alpha=1", output);
        Assert.Contains("error: no button StartGame", output);
        Assert.Contains("Frame/Stage: STAGE 2", output);
        Assert.Contains(Grid + "041/Button (off)", output);
        Assert.Contains("Loading", output);
        Assert.Contains("scene sence1", output);
    }

    [Fact]
    public void StageProgressIsThePercentOfStarsWon()
    {
        Host host = new Host();
        host.Run("wait 0.1");
        host.SetPref("Level1", 3);
        host.SetPref("Level2", 3);
        host.SetPref("Level3", 1);
        host.SetPref("Level21", 2);
        // Both percents drop the fraction: 7 × 100 / 60 = 11.67 shows as 11, and 2 × 100 / 63 =
        // 3.17 shows as 3.
        string output = host.Run("wait 1.5", "click OpenLevel", "wait 1.5", "show");
        // 7 of 60 stars in stage 1, 2 of 63 in stage 2.
        Assert.Contains("Stages/1/Process: 11", output);
        Assert.Contains("Stages/2/Process: 3", output);
        Assert.Contains(Grid + "003/Button/1: alpha=1", output);
        Assert.Contains(Grid + "003/Button/2: alpha=0", output);
    }
}
