/*
 * Checks the game's data handlers through Scenes.data by adding, retrieving, editing, reloading,
 * buying, selling and deleting records. Results are read straight after each call, so the tests
 * rely on the request and its callback having finished by the time the call returns. Player fields
 * that a request changes are checked only after Scenes.game.UpdatePlayer. Shared static state that
 * a test changes is put back in a finally block.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The data layer against the server stand-in, each test with a new player.</summary>
public class DataTests
{
    static Data data { get { return Scenes.data; } }
    static DataUser player { get { return Scenes.game.player; } }

    /// <summary>
    /// xUnit builds a new instance of the class for every test, so this setup runs before each Fact
    /// rather than once.
    /// </summary>
    public DataTests()
    {
        Host.Start(Server.Url, "hangar");
        Scenes.game.Load(-1);
    }

    [Fact]
    public void HandlersAddRetrieveEditReloadAndDelete()
    {
        DataUserShip ship = new DataUserShip { userId = player.id, name = "Scout" }, byId = null, byInstance = null;
        DataUserShip[] all = null;

        data.userShipHandler.Add(ship);
        data.userShipHandler.Retrieve(ship.id, (s, www) => byId = s);
        data.userShipHandler.Retrieve((s, www) => all = s);
        ship.name = "Comet";
        data.userShipHandler.Edit(ship);
        // byId was fetched before the rename, so the Comet asserted below shows that Reload
        // refreshed that same instance.
        data.userShipHandler.Reload(byId);
        data.userShipHandler.Retrieve(ship, (s, www) => byInstance = s);

        Assert.Equal(0.5f, byId.x);
        Assert.Contains(all, s => s.id == ship.id);
        Assert.Equal("Comet", byId.name);
        Assert.Equal("Comet", byInstance.name);
        data.userShipHandler.Delete(ship);
        Scenes.game.UpdatePlayer();
        Assert.Empty(player.userShips);
    }

    [Fact]
    public void InTheEditorARequestBlocksWithoutAProxy()
    {
        Engine.LoadScene("menu");
        Application.isEditor = true;
        Application.isPlaying = false;
        // Application.isEditor and isPlaying are static, so the finally block restores them even
        // when an assertion fails, and later tests run in play mode again.
        try
        {
            DataUser user = null;
            data.userHandler.Retrieve(player.id, (u, www) => user = u);
            Assert.Equal(player.name, user.name);
            Assert.Null(Object.FindObjectOfType<DataContextProxy>());
        }
        finally
        {
            Application.isEditor = false;
            Application.isPlaying = true;
        }
    }

    [Fact]
    public void ObjectHandlersKeepPrefabsAndInstantiateThem()
    {
        GameObject prefab = new GameObject("Comet", typeof(BoxCollider));
        Engine.MakeAsset(prefab);
        DataEntityTypeHandler types = data.entityTypeHandler;
        DataEntityType created = null;

        types.Create(new DataEntityType { name = "Comet", prefab = prefab, maxMatterGeneration = 2 }, (t, www) => created = t);
        EntityType placed = types.Instantiate(created.id, new Vector3(1, 2, 3), Quaternion.identity);
        created.name = "Meteor";
        types.Set(created.id);

        Assert.Same(prefab, types.GetPrefab(created.id));
        // placed was made before created was renamed, and it is still expected to be called Comet;
        // only Get, after Set, is expected to show Meteor.
        Assert.Equal("Comet", placed.name);
        Assert.Same(created, placed.entityType);
        // Vector3.ToString rounds to three decimals and drops trailing zeros, so the position
        // prints as (1, 2, 3).
        Assert.Equal("(1, 2, 3)", placed.transform.position.ToString());
        Assert.Equal("Meteor", types.Get(created.id).name);
        types.Remove(created.id);
        Assert.Null(types.Get(created.id));
        Assert.Null(types.Instantiate(created.id));
    }

    [Fact]
    public void FormsSendFractionsWithAPointWhateverTheLocaleAndAModuleWithoutAConsumptionType()
    {
        DataShipModule module = new DataShipModule { name = "Probe", healthCapacity = 2.5f };
        DataEntityType type = new DataEntityType { name = "Dust", maxMatterGeneration = 0.5f };
        DataEntity entity = new DataEntity { x = 0.25f, entityTypeId = 1 };
        CultureInfo culture = CultureInfo.CurrentCulture;
        // In de-DE the decimal separator is a comma, so 2.5 formatted with the current culture
        // would be 2,5; finally restores the thread's culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            data.shipModuleHandler.Add(module);
            data.entityTypeHandler.Add(type);
            data.entityHandler.Add(entity);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        Assert.NotEqual(0, module.id);
        Assert.Equal((2.5f, 0.5f, 0.25f), (module.healthCapacity, type.maxMatterGeneration, entity.x));
    }

    [Fact]
    public void ShipModulesOfATypeComeWithTheirAnchors()
    {
        DataShipModule[] engines = data.shipModuleHandler.GetByShipModuleType(2);
        // By the order asserted below, engines[1] is IonDrive. GetComponentsInChildren skips
        // inactive children, so only anchors on active objects count.
        ShipModule module = data.shipModuleHandler.Instantiate(engines[1].id);

        Assert.Equal(new[] { "Thruster", "IonDrive" }, engines.Select(m => m.name));
        Assert.Same(data, module.data);
        Assert.Equal(new[] { "archor#9", "archor#10" }, module.GetComponentsInChildren<ShipModuleAnchor>().Select(a => a.name));
        Assert.Empty(data.shipModuleHandler.GetByShipModuleType(99));
    }

    [Fact]
    public void ASectorIsTheSameByCoordinateAndById()
    {
        DataSectorEntities byCoordinate = null, byId = null;

        data.sectorHandler.RetrieveFromCoordinate(3, -2, (DataSectorEntities s, WWW www) => byCoordinate = s);
        // byCoordinate must be filled when the first call returns, because its id is the input of
        // the second.
        data.sectorHandler.RetrieveById(byCoordinate.id, (s, www) => byId = s);

        Assert.Equal((3, -2), (byId.x, byId.y));
        Assert.NotEmpty(byId.entities);
        Assert.Equal(byCoordinate.entities.Select(e => e.id), byId.entities.Select(e => e.id));
    }

    [Fact]
    public void PurchaseAndSellMoveMatterAndModules()
    {
        data.userShipModuleHandler.Purchase(player.id, 3);
        Scenes.game.UpdatePlayer();
        DataUserShipModule bought = player.unusedUserShipModules.Single();
        Assert.Equal(420f, player.matter);
        Assert.Equal(80f, bought.paid);

        // The expected 460 is 40 above the 420 left after buying, which is half of the 80 paid.
        data.userShipModuleHandler.Sell(player.id, bought.id);
        Scenes.game.UpdatePlayer();
        Assert.Equal(460f, player.matter);
        Assert.Empty(player.unusedUserShipModules);
    }

    [Fact]
    public void BindingsHangUnderTheirParentAndGoWithIt()
    {
        DataUserShip ship = Ships.CoreAndThruster("Scout");

        data.userShipHandler.Reload(ship);
        DataUserShipModuleBinding coreBinding = ship.userShipModuleBindings[0];
        Assert.True(ship.playable);
        Assert.Equal(coreBinding.id, ship.userShipModuleBindings[1].parentBindingId);
        Assert.Equal((60f, 25f), (ship.healthCapacity, ship.speed));
        Assert.Equal(60f, ship.health);

        // Deleting the parent binding is expected to take its child with it: the ship ends with no
        // bindings, and both modules are back among the unused ones.
        data.userShipModuleBindingHandler.Delete(coreBinding);
        Scenes.game.UpdatePlayer();
        Assert.Empty(player.userShips[0].userShipModuleBindings);
        Assert.Equal(2, player.unusedUserShipModules.Length);
    }

    [Fact]
    public void FailedRequestsReachDoneWithTheirError()
    {
        string unknown = null, refused = null, unreachable = null;
        // This sets matter on the server's record of the player without a request; player.matter
        // shows 99 only after UpdatePlayer.
        Backend.GameServer.users.Get(player.id).matter = 99;

        data.userHandler.Retrieve(999999, (u, www) => unknown = www.error);
        // With 99 matter this purchase is expected to be refused with 400, and the asserts after
        // UpdatePlayer check that it took no matter and added no module.
        data.userShipModuleHandler.Purchase(player.id, 1, www => refused = www.error);
        Scenes.game.UpdatePlayer();
        // After this url change the request is expected to fail before any reply; WWW then keeps
        // the exception message as its error, so only non-null is asserted.
        data.userHandler.context.url = "http://127.0.0.1:9/";
        data.userHandler.Retrieve(player.id, (u, www) => unreachable = www.error);

        Assert.Equal("404 Not Found", unknown);
        Assert.Equal("400 Bad Request", refused);
        Assert.Equal(99f, player.matter);
        Assert.Empty(player.unusedUserShipModules);
        Assert.NotNull(unreachable);
    }
}
