/*
 * Checks a first start, the debug keys and the main menu through Host, reading the printed output
 * and the save. Several tests run the host more than once on one data folder, so a later run sees
 * what an earlier one saved.
 */
using Xunit;

/// <summary>Jobs 1-3: the start, the debug keys and the main menu.</summary>
public class StartTests
{
    /// <summary>
    /// Quoted so the path, which holds spaces, stays one argument of the click command.
    /// </summary>
    const string Level1 = "\"UI Root/Camera/UI/UILevelWindow(Clone)/Frame/Levels/Panel/Grid/001/Button\"";

    [Fact]
    public void FirstStartWritesTheDefaultSaveStartsTheSdksAndOpensTheMenu()
    {
        Host host = new Host();
        string output = host.Run("wait 1.5", "show");
        Assert.Contains("Umeng.Analytics.StartWithAppKeyAndChannelId", output);
        Assert.Contains("AdMob: LoadAd", output);
        // No Chartboost call on the first start; it shows only on a later load.
        Assert.DoesNotContain("Chartboost", output);
        Assert.Contains("window UIMenuWindow(Clone)", output);
        var prefs = host.Prefs();
        Assert.Equal("1", prefs["Sound"]);
        Assert.Equal("1", prefs["Music"]);
        Assert.Equal("5", prefs["QualityLevel"]);
        Assert.Equal("0.4", prefs["Sensitivity"]);
        Assert.Equal("1", prefs["1"]);
        Assert.Equal("0", prefs["2"]);
        Assert.Equal("1", prefs["BattleShip"]);
        Assert.Equal("0", prefs["MyMoney"]);
        Assert.Equal("0", prefs["Level1"]);
        // A new save opens level 1 with 0 stars and keeps level 2 locked at -1.
        Assert.Equal("-1", prefs["Level2"]);
    }

    [Fact]
    public void LaterLoadShowsAnInterstitialAndChartboostOnceADayThenTheShop()
    {
        Host host = new Host();
        string[] battleAndBack = { "wait 1.5", "click OpenLevel", "wait 2", "click StartGame " + Level1, "wait 5",
            "click Pause", "click QuitGame", "wait 3", "show" };
        string first = host.Run(battleAndBack);
        Assert.Contains("AdMob: Show", first);
        Assert.Contains("Chartboost.showInterstitial Default", first);
        Assert.Contains("window UIShopWindow(Clone)", first);
        // The second run shares the first's save, so Chartboost stays silent while the AdMob
        // interstitial shows again.
        string second = host.Run(battleAndBack);
        Assert.Contains("AdMob: Show", second);
        Assert.DoesNotContain("Chartboost", second);
    }

    [Fact]
    public void LevelStarsAreCopiedFromTheDatabaseOnlyOnce()
    {
        Host host = new Host();
        host.Run("key F12");
        Assert.Equal("1", host.Prefs()["Level50"]);
        // A plain restart must keep the 1 that F12 wrote, not copy the database value over it
        // again.
        host.Run("wait 0.1");
        Assert.Equal("1", host.Prefs()["Level50"]);
    }

    [Fact]
    public void DebugKeysChooseShipsOpenAllLevelsAndResetTheSave()
    {
        Host host = new Host();
        host.Run("wait 0.1");
        host.SetPref("MyMoney", 500);
        // F7 picks ship 7 and F12 opens every level, up to 120 as checked; Home then returns ship,
        // money and levels to the new-save values, dropping the 500.
        host.Run("key F7", "key F12");
        var prefs = host.Prefs();
        Assert.Equal("7", prefs["BattleShip"]);
        Assert.Equal("1", prefs["Level2"]);
        Assert.Equal("1", prefs["Level120"]);
        host.Run("key Home");
        prefs = host.Prefs();
        Assert.Equal("1", prefs["BattleShip"]);
        Assert.Equal("0", prefs["MyMoney"]);
        Assert.Equal("0", prefs["Level1"]);
        Assert.Equal("-1", prefs["Level2"]);
    }

    [Fact]
    public void MenuShowsTheChosenShipAndQuits()
    {
        Host host = new Host();
        host.Run("wait 0.1");
        host.SetPref("BattleShip", 4);
        string output = host.Run("wait 1.5", "show", "click QuitGame", "show");
        // BattleShip 4 puts Cleveland on the menu's stand.
        Assert.Contains("ship UI Root/Camera/UI/UIShopWindow(Clone)/Stand/Cleveland", output);
        foreach (string button in new[] { "OpenShop", "OpenOption", "OpenLevel", "OpendGuideMenu", "QuitGame" })
        {
            Assert.Contains("button " + button + ":", output);
        }
        // Quit ends the program: the second show never runs.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "scene Sence_Menu"));
    }
}
