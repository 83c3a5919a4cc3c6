/*
 * Drives the garage scene through Host and Scenes. It checks which ship the garage loads, how the
 * shown ship and a loose module are presented, how modules are attached, removed and sold, and how
 * zoom and camera following behave. Each test starts as a brand-new player, because the
 * constructor deletes the stored PlayerId before Host.Start. The static properties look the
 * objects up again on every access, so they see the scene as rebuilt by each Reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static GarageUserShipBuilder garage { get { return Object.FindObjectOfType<GarageUserShipBuilder>(); } }
    static Data data { get { return Scenes.data; } }
    static DataUser player { get { return Scenes.game.player; } }

    /// <summary>
    /// Adds a ship for the current player on the server; the tests reload the scene before
    /// expecting the garage to show it.
    /// </summary>
    static DataUserShip AddShip(string name)
    {
        DataUserShip ship = new DataUserShip { userId = player.id, name = name };
        data.userShipHandler.Add(ship);
        return ship;
    }

    public GarageTests()
    {
        PlayerPrefs.DeleteKey("PlayerId");
        Host.Start(Server.Url, "garage");
    }

    [Fact]
    public void LoadedShowsTheHandedOnShipOnceThenTheShownOneElseTheFirst()
    {
        GarageUserShipList list = Object.FindObjectOfType<GarageUserShipList>();
        Assert.True(list.showIfEmpty.activeSelf);
        Assert.Null(garage.userShip);

        AddShip("Scout");
        DataUserShip comet = AddShip("Comet");
        Scenes.game.Reload();
        // With no handed-on id and nothing shown yet, the first ship added, Scout, is loaded.
        Assert.StartsWith("Scout#", garage.userShip.name);
        // An id stored under GARAGE_LOAD_SHIP_ID_KEY wins once: the reload consumes the key, as
        // the next assert checks.
        PlayerPrefs.SetInt(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY, comet.id);
        Scenes.game.Reload();
        Assert.False(PlayerPrefs.HasKey(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY));
        Assert.StartsWith("Comet#", garage.userShip.name);
        Host.Step("frames 1");
        // Clicking Scout makes it the shown ship, and the next reload keeps it now that the
        // handed-on key is gone.
        Host.Step("click Scout");
        Scenes.game.Reload();
        Host.Step("frames 1");
        Assert.StartsWith("Scout#", garage.userShip.name);
        // List buttons keep the order in which the ships were added.
        Assert.Equal(new[] { "Scout", "Comet" }, list.panel.GetComponentsInChildren<GarageUserShipButton>().Select(b => b.label.text));
    }

    [Fact]
    public void TheShownShipHasItsCollidersOffAndAHandleOnEveryAnchor()
    {
        Ships.CoreAndThruster("Falcon");
        Scenes.game.Reload();

        // The ship shown in the garage has every collider disabled.
        Assert.DoesNotContain(garage.userShip.GetComponentsInChildren<Collider>(), c => c.enabled);
        ShipModuleAnchor[] anchors = garage.userShip.GetComponentsInChildren<ShipModuleAnchor>();
        // Five anchors in all across the core and thruster; each gets exactly one dragger handle,
        // and only hull anchors get one named Hull Handle.
        Assert.Equal(5, anchors.Length);
        foreach (ShipModuleAnchor anchor in anchors)
        {
            GarageAnchorDragger handle = anchor.GetComponentsInChildren<GarageAnchorDragger>().Single();
            Assert.Same(anchor, handle.anchor);
            Assert.Equal(anchor.anchor.isHull, handle.name.StartsWith("Hull Handle"));
        }
    }

    [Fact]
    public void ALooseModuleShowsItsStatsSellPriceAndHandles()
    {
        data.userShipModuleHandler.Purchase(player.id, 4);
        Scenes.game.Reload();
        // Selects the first unused module, which is the one just bought.
        Host.Step("GarageUserShipBuilder.LoadShipModule 0");

        Assert.Equal(new[] { "IonDrive", "Sell (75)", "type: use", "10", "35", "15" }, new[] { garage.shipModuleName, garage.shipModuleSell,
            garage.shipModuleEnergyConType, garage.shipModuleEnergyCon, garage.shipModuleSpeed, garage.shipModuleHealthCap }.Select(t => t.text));
        Assert.Equal(2, garage.shipModulePreview.GetComponentsInChildren<GarageAnchorDragger>().Length);
        // Only one unused module exists, so index 1 loads nothing and the preview is emptied.
        Host.Step("GarageUserShipBuilder.LoadShipModule 1");
        Assert.Null(garage.shipModule);
        Assert.Equal(0, garage.shipModulePreview.transform.childCount);
    }

    [Fact]
    public void SetCoreAndADragBuildTheShipThenRemoveAndSellTakeModulesOff()
    {
        DataUserShip ship = AddShip("Scout");
        data.userShipModuleHandler.Purchase(player.id, 1);
        data.userShipModuleHandler.Purchase(player.id, 3);
        Scenes.game.Reload();
        Host.Step("GarageUserShipBuilder.LoadShipModule 0");
        // SetCore places the selected module on the empty ship as its core.
        Host.Step("GarageUserShipBuilder.SetCore");
        string core = garage.userShip.GetComponentsInChildren<ShipModule>().Single().name;
        // With the core in use, the thruster is now the first unused module.
        Host.Step("GarageUserShipBuilder.LoadShipModule 0");
        // Drags the loose thruster's anchor 8 onto anchor 4 of the core, addressing both by object
        // path; the ship object is named Scout#id.
        Host.Step(string.Format("drag Thruster/archor#8 Scout#{0}/{1}/archor#4", ship.id, core));

        ShipModule[] modules = garage.userShip.GetComponentsInChildren<ShipModule>();
        Assert.Equal(new[] { "Core", "Thruster" }, modules.Select(m => m.shipModule.name));
        // Joined anchors share a world position; positions are compared through ToString, so only
        // to their printed precision.
        Assert.Equal(modules[0].GetAnchor(4).transform.position.ToString(), modules[1].GetAnchor(8).transform.position.ToString());

        // Removing the core's anchor 4 binding detaches the thruster; the callback reloads, and
        // one frame later only the core is left on the ship.
        garage.userShipBuilder.RemoveUserShipModuleBinding(modules[0].GetAnchor(4).binding, () => Scenes.game.Reload());
        Host.Step("frames 1");
        Assert.Single(garage.userShip.GetComponentsInChildren<ShipModule>());
        Host.Step("GarageUserShipBuilder.LoadShipModule 0");
        Host.Step("GarageUserShipBuilder.Sell");
        // 500 starting matter, minus 180 for the two purchases, plus 40 back for selling the
        // detached module, which leaves no unused modules.
        Assert.Equal(500f - 180f + 40f, player.matter);
        Assert.Empty(player.unusedUserShipModules);
    }

    [Fact]
    public void ZoomSetsTheCameraAndTheShipCameraFollowsTheLocator()
    {
        Assert.Equal(5f, Camera.main.orthographicSize);
        Host.Step("GarageUserShipBuilder.shipZoom 1");
        // Zoom step 1 takes the orthographic size from 5 to 15.
        Assert.Equal(15f, Camera.main.orthographicSize);

        garage.shipLocator.position += new Vector3(108, 0, 0);
        Host.Step("frames 1");
        // The camera container reaches its new place within one frame of the locator moving.
        Assert.Equal("(3, 0, 10)", garage.shipCameraContainer.position.ToString());

        // Goto shop replaces the scene with the shop, found through its module type loader.
        Host.Step("GarageUserShipBuilder.Goto shop");
        Assert.NotNull(Object.FindObjectOfType<ShopShipModuleTypeLoader>());
    }
}
