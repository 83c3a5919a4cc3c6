/*
 * Exercises the hangar scene: the ship list and preview, how a previewed ship is built from its
 * stored bindings and stats, adding, editing and deleting through the dialogs, and handing the
 * chosen ship's id to the garage or world scene through PlayerPrefs. Shown and Listed read the
 * live scene, so each call reflects the latest Add, click or Reload. The last test works on
 * ShipModule and UserShip directly, checking that anchors load and unload and that a rebuild picks
 * up new bindings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HangarTests
{
    static HangarInitiator hangar { get { return Object.FindObjectOfType<HangarInitiator>(); } }
    static HangarUserShipList list { get { return Object.FindObjectOfType<HangarUserShipList>(); } }
    /// <summary>
    /// Joins the names of the ships under the preview with spaces; the result is empty when nothing
    /// is previewed.
    /// </summary>
    static string Shown() { return string.Join(" ", hangar.userShipPreview.GetComponentsInChildren<UserShip>().Select(s => s.name)); }

    static string[] Listed()
    {
        // Each entry pairs a button's object name with its label text.
        return list.panel.GetComponentsInChildren<HangarUserShipButton>().Select(b => b.name + "=" + b.label.text).ToArray();
    }

    public HangarTests()
    {
        PlayerPrefs.DeleteKey("PlayerId");
        Host.Start(Server.Url, "hangar");
    }

    [Fact]
    public void TheListHasAButtonAShipAndAClickPreviewsIt()
    {
        // A new player has no ships, so the list panel is hidden and the empty marker shows.
        Assert.False(list.panel.gameObject.activeSelf);
        Assert.True(list.showIfEmpty.activeSelf);

        Host.Step("HangarInitiator.Add Scout");
        Host.Step("HangarInitiator.Add Comet");
        Assert.Equal(new[] { "Scout=Scout", "Comet=Comet" }, Listed());
        Assert.False(list.showIfEmpty.activeSelf);
        // The ship added last is the one previewed.
        Assert.StartsWith("Comet#", Shown());

        Host.Step("click Scout");
        Assert.StartsWith("Scout#", Shown());
    }

    [Fact]
    public void APreviewBuildsTheShipFromItsBindingsWithItsStats()
    {
        Ships.CoreAndThruster("Falcon");
        Scenes.game.Reload();
        // Gives the preview frames to build the ship and to turn.
        Host.Step("frames 30");

        UserShip ship = hangar.userShipPreview.GetComponentsInChildren<UserShip>()[0];
        ShipModule[] modules = ship.GetComponentsInChildren<ShipModule>();
        Assert.Equal(2, modules.Length);
        // The thruster's anchor 8 sits on the core's anchor 4, as CoreAndThruster bound them.
        Assert.Equal(modules[0].GetAnchor(4).transform.position.ToString(), modules[1].GetAnchor(8).transform.position.ToString());
        // The ship object is centred between its two modules.
        Assert.Equal(ship.transform.position.ToString(), ((modules[0].transform.position + modules[1].transform.position) / 2f).ToString());
        Assert.True(ship.GetComponent<BoxCollider>().isTrigger);
        // The trigger box spans both modules, with a width of 2 to one decimal place.
        Assert.Equal(2f, ship.GetComponent<BoxCollider>().size.x, 1);
        Assert.True(ship.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new[] { "60", "60", "1", "15", "25", "20", "20", "2" }, new[] { hangar.userShipHealth, hangar.userShipHealthCap, hangar.userShipHealthGen,
            hangar.userShipSteering, hangar.userShipSpeed, hangar.userShipEnergy, hangar.userShipEnergyCap, hangar.userShipEnergyGen }.Select(t => t.text));
        // Play shows for this built ship; the edit test finds it hidden for a ship added without
        // modules.
        Assert.True(hangar.playAction.activeSelf);
        // Counts 31 frames at 5/60 degree each, one more than the 30 stepped.
        Assert.Equal(31 * 5f / 60f, hangar.userShipPreview.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void AddEditAndDeleteKeepTheShownShipThroughReloads()
    {
        // The other actions stay hidden until a ship is shown.
        Assert.False(hangar.otherActions[0].activeSelf);
        Host.Step("HangarInitiator.Add Scout");
        Host.Step("HangarInitiator.Add Comet");
        Host.Step("click Scout");
        Host.Step("HangarInitiator.EditDialog");
        Assert.True(hangar.editDialog.activeSelf);
        Assert.Equal("Scout", hangar.editName.text);

        // Renaming Scout to Falcon keeps it as the shown ship through the reload.
        Host.Step("HangarInitiator.Edit Falcon");
        Scenes.game.Reload();
        Assert.StartsWith("Falcon#", Shown());
        Assert.False(hangar.playAction.activeSelf);
        Assert.True(hangar.otherActions.All(a => a.activeSelf));

        Host.Step("HangarInitiator.DeleteDialog");
        Assert.True(hangar.deleteDialog.activeSelf);
        // The first Delete removes Falcon, the shown ship; the second removes Comet, shown next,
        // which leaves nothing.
        Host.Step("HangarInitiator.Delete");
        Assert.Equal(new[] { "Comet=Comet" }, Listed());
        Host.Step("HangarInitiator.Delete");
        Assert.Equal("", Shown());
        Assert.DoesNotContain(hangar.otherActions, a => a.activeSelf);
        Assert.True(list.showIfEmpty.activeSelf);
    }

    [Fact]
    public void GarageAndPlayHandTheShipIdOn()
    {
        Host.Step("HangarInitiator.Add Scout");
        int id = hangar.loadedUserShip.id;

        // Garage stores the loaded ship's id under the garage key; Host.Start then reopens the
        // hangar so Play can be tried with the same ship.
        hangar.Garage();
        Assert.Equal(id, PlayerPrefs.GetInt(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY));
        Host.Start(Server.Url, "hangar");
        hangar.Play();
        // Play stores the id under the world key; one frame later the hangar is gone and a Game
        // object exists.
        Assert.Equal(id, PlayerPrefs.GetInt(WorldSectorManager.LOAD_SHIP_ID_KEY));
        Engine.Frame();
        Assert.Null(hangar);
        Assert.NotNull(Object.FindObjectOfType<Game>());
    }

    [Fact]
    public void AnchorsLoadOnceAndARebuiltShipShowsItsNewModules()
    {
        // Module type 1 is instantiated outside any ship so its anchor loading can be checked on
        // its own.
        ShipModule module = Scenes.data.shipModuleHandler.Instantiate(1);
        ShipModuleAnchor[] anchors = module.LoadAnchors();
        // GetAnchor takes 1-based ids: anchor 4 is the fourth one loaded, at (0.5, 0, 0) and
        // turned 90 degrees about y.
        Assert.Same(anchors[3], module.GetAnchor(4));
        Assert.Equal(4, module.GetComponentsInChildren<ShipModuleAnchor>().Length);
        Assert.Equal("(0.5, 0, 0)", module.GetAnchor(4).transform.localPosition.ToString());
        Assert.Equal(90f, module.GetAnchor(4).transform.localEulerAngles.y, 2);
        module.UnloadAnchors();
        Assert.Null(module.GetAnchor(4));

        Host.Step("HangarInitiator.Add Scout");
        // The ship from CreateUserShip(0) is built, then pointed at Comet's id and rebuilt;
        // Comet's modules appear after one frame.
        UserShip ship = Scenes.game.CreateUserShip(0);
        ship.BuildShip();
        DataUserShip built = Ships.CoreAndThruster("Comet");
        ship.userShip.id = built.id;
        ship.RebuildShip();
        Engine.Frame();
        Assert.Equal(new[] { "Core", "Thruster" }, ship.GetComponentsInChildren<ShipModule>().Select(m => m.shipModule.name));

        // A second rebuild leaves one BoxCollider and a kinematic body, so rebuilding does not
        // stack components.
        ship.RebuildShip();
        Assert.Single(ship.gameObject.GetComponents<BoxCollider>());
        Assert.True(ship.GetComponent<Rigidbody>().isKinematic);
    }
}
