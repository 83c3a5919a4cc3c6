/*
 * Walks through the shop scene: the module type list, the modules of the pressed type, the stat
 * bar and buy button for the selected module, and purchases against the player's matter. The
 * constructor starts each test as a new player with 500 matter. Tests lower matter on the server
 * and then Reload to see how the shop handles a player who cannot afford a module.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static ShopShipModuleTypeLoader shop { get { return Object.FindObjectOfType<ShopShipModuleTypeLoader>(); } }
    static string Preview() { return string.Join(" ", shop.shipModulePreview.GetComponentsInChildren<ShipModule>().Select(m => m.name)); }

    public ShopTests()
    {
        PlayerPrefs.DeleteKey("PlayerId");
        Host.Start(Server.Url, "shop");
    }

    [Fact]
    public void TypesAreListedAndAPressedTypeListsItsModules()
    {
        ShopShipModuleTypeList list = Object.FindObjectOfType<ShopShipModuleTypeList>();
        Assert.Equal(new[] { "Hulls=Hulls", "Engines=Engines", "Generators=Generators" },
            list.panel.GetComponentsInChildren<ShopShipModuleTypeButton>().Select(b => b.name + "=" + b.label.text));
        // Hulls is preselected, listing Core and Hull.
        Assert.Equal(new[] { "Core", "Hull" }, shop.loadedShipModules.Select(m => m.name));

        Host.Step("click Engines");
        Assert.Equal(new[] { "Thruster", "IonDrive" }, shop.loadedShipModules.Select(m => m.name));
        // The scrollbar has one step per listed module, and the first module is previewed.
        Assert.Equal(2, shop.scrollBar.scrollbar.numberOfSteps);
        Assert.Equal("Thruster", Preview());
    }

    [Fact]
    public void TheBarShowsAModuleWithItsStatsAndWhetherItCanBeBought()
    {
        Host.Step("click Generators");
        // A scrollbar value of 0.8 selects Reactor among the Generators.
        Host.Step("UIScrollbar.scrollbar 0.8");
        Assert.Equal(new[] { "Reactor (0 owned)", "Buy (120)", "20", "0", "30", "10" }, new[] { shop.shipModuleName, shop.shipModuleCost,
            shop.shipModuleHealthCap, shop.shipModuleHealthGen, shop.shipModuleEnergyCap, shop.shipModuleEnergyGen }.Select(t => t.text));
        Assert.True(shop.buyButton.interactable);
        Host.Step("frames 11");
        // 14 frames at 5/60 degree each, three more than the 11 stepped.
        Assert.Equal(14 * 5f / 60f, shop.shipModulePreview.transform.eulerAngles.y, 2);

        // One below the 120 cost, so the label changes to Costs and the button turns off.
        Backend.GameServer.users.Get(Scenes.game.player.id).matter = 119;
        Scenes.game.Reload();
        Host.Step("click Generators");
        Host.Step("ShopShipModuleTypeLoader.LoadShipModule 1");
        Assert.Equal("Costs 120", shop.shipModuleCost.text);
        Assert.False(shop.buyButton.interactable);

        // Index 2 loads nothing and clears the preview.
        Host.Step("ShopShipModuleTypeLoader.LoadShipModule 2");
        Assert.Equal("", Preview());
        Assert.Null(shop.loadedShipModule);
    }

    [Fact]
    public void PurchaseBuysTheShownModuleUntilTheMatterRunsShort()
    {
        // Core costs 100: matter falls from 500 to 400 and the owned count rises to 1.
        Host.Step("ShopShipModuleTypeLoader.Purchase");
        Assert.Equal("Core (1 owned)", shop.shipModuleName.text);
        Assert.EndsWith(": 400 matter", Object.FindObjectOfType<GameUserPanel>().label.text);
        Assert.Equal("Core", Preview());

        // With 99 matter the purchase changes nothing.
        Backend.GameServer.users.Get(Scenes.game.player.id).matter = 99;
        Scenes.game.Reload();
        Host.Step("ShopShipModuleTypeLoader.Purchase");
        Assert.Equal("Core (1 owned)", shop.shipModuleName.text);
        Assert.EndsWith(": 99 matter", Object.FindObjectOfType<GameUserPanel>().label.text);
        Assert.False(shop.buyButton.interactable);
    }
}
