/*
 * Tests the shop through Host: WithMoney seeds the save with a balance, a run opens the shop,
 * clicks its buttons and shows the panel, and the save is read back for money and ships.
 */
using Xunit;

/// <summary>Job 6: the shop, and the money rules it rests on.</summary>
public class ShopTests
{
    const string Panel = "UI Root/Camera/UI/UIShopWindow(Clone)/Panel/";

    static Host WithMoney(int money)
    {
        Host host = new Host();
        // SetPref appends to the save in Data, a folder Host itself never creates, so a short run
        // comes first to have the game set up the folder and its save.
        host.Run("wait 0.1");
        host.SetPref("MyMoney", money);
        return host;
    }

    [Fact]
    public void ShopBuysChoosesAndUpgradesAShipThenGoesBackToTheMenu()
    {
        Host host = WithMoney(2500);
        string output = host.Run("wait 1.5", "click OpenShop", "wait 1.5", "show", "click NextShip",
            "click BuyShip", "click ChooseShip", "click UpgradeArmor", "show", "click Closed", "wait 3", "show");
        Assert.Contains(Panel + "Money: 2500", output);
        Assert.Contains(Panel + "Name: Gearing", output);
        Assert.Contains(Panel + "Armor: 240", output);
        Assert.Contains(Panel + "ArmorPrice: 600", output);
        // Between the first show and this one, 2500 − 200 = 2300 goes on buying Gearing and one
        // armor upgrade.
        Assert.Contains(Panel + "Money: 200", output);
        Assert.Contains("ship UI Root/Camera/UI/UIShopWindow(Clone)/Stand/Gearing", output);
        Assert.Contains("window UIMenuWindow(Clone)", output.Substring(output.LastIndexOf("scene ")));
        var prefs = host.Prefs();
        // Key 2 set to 1 marks the second ship as owned; it is 0 in a new save.
        Assert.Equal("1", prefs["2"]);
        Assert.Equal("2", prefs["BattleShip"]);
        Assert.Equal("200", prefs["MyMoney"]);
        // The upgrade is in the database: it stays after a restart.
        output = host.Run("wait 1.5", "click OpenShop", "wait 1.5", "click NextShip", "show");
        Assert.Contains(Panel + "Armor: 240", output);
    }

    [Fact]
    public void ShortMoneyRefusesBuyingAndUpgrading()
    {
        Host host = WithMoney(100);
        // With 100, the speed upgrade is refused and Speed stays 40; buying the next ship fails
        // too, so choosing it asks for the purchase first.
        string output = host.Run("wait 1.5", "click OpenShop", "wait 1.5", "click UpgradeSpeed", "show",
            "click NextShip", "click BuyShip", "show", "click ChooseShip", "show");
        Assert.Contains(Panel + "Message: Not enough money", output);
        Assert.Contains(Panel + "Speed: 40", output);
        Assert.Contains(Panel + "Message: Buy the ship first", output);
        var prefs = host.Prefs();
        Assert.Equal("100", prefs["MyMoney"]);
        Assert.Equal("0", prefs["2"]);
        Assert.Equal("1", prefs["BattleShip"]);
    }

    [Fact]
    public void TheTopLevelIsNotUpgradedForFree()
    {
        Host host = WithMoney(5000);
        string output = host.Run("wait 1.5", "click OpenShop", "wait 1.5", "click UpgradeReload",
            "click UpgradeReload", "click UpgradeReload", "click UpgradeReload", "show", "click UpgradeReload", "show");
        Assert.Contains(Panel + "ReloadPrice: MAX", output);
        Assert.Contains(Panel + "Message: Top level", output);
        // The newline makes the shown reload exactly 1, not a value that only starts with 1.
        Assert.Contains(Panel + "Reload: 1\n", output);
        // Four paid upgrades cost 5000 − 3000 = 2000 in all; the refused fifth takes nothing.
        Assert.Equal("3000", host.Prefs()["MyMoney"]);
    }
}
