/*
 * Checks the world scene reached from the hangar: which ship is built, which sectors are loaded
 * around it, how flying moves the ship, the cameras and the backgrounds, how crossing a sector
 * edge changes the loaded set, and which gizmos are drawn. world and ship look the scene up on
 * every access. The constructor gives a new player a Comet, reloads so the hangar sees it, and
 * presses Play, which hands the ship id to the world through PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each test flies a new player's Comet, a Core with a Thruster, from the hangar's Play.</summary>
public class WorldTests
{
    static WorldSectorManager world { get { return Object.FindObjectOfType<WorldSectorManager>(); } }
    static UserShip ship { get { return world.shipController.userShip; } }
    readonly DataUserShip comet;

    public WorldTests()
    {
        PlayerPrefs.DeleteKey("PlayerId");
        Host.Start(Server.Url, "hangar");
        // Refreshes the player before CoreAndThruster reads its unused modules.
        Scenes.game.UpdatePlayer();
        comet = Ships.CoreAndThruster("Comet");
        Scenes.game.Reload();
        Host.Step("HangarInitiator.Play");
    }

    [Fact]
    public void TheHandedOnShipIsBuiltInItsSectorElseTheFirstElseNone()
    {
        // The handed-on id is consumed when the world loads.
        Assert.False(PlayerPrefs.HasKey(WorldSectorManager.LOAD_SHIP_ID_KEY));
        Assert.Equal("Comet#" + comet.id, ship.name);
        Assert.Same(ship, world.shipCamera.userShip);
        Assert.Equal(comet.sectorId, world.currentSector.sector.id);
        Assert.Equal("(50, 0, 50)", ship.transform.position.ToString());
        Assert.Equal(2, ship.GetComponentsInChildren<ShipModule>().Length);

        // Reloading the world with no handed-on id falls back to the player's first ship, Comet.
        Engine.LoadScene("world");
        Engine.Frame();
        Assert.Equal("Comet#" + comet.id, ship.name);

        // A new user with no ships gets no ship in the world.
        Scenes.game.Load(-1);
        Engine.LoadScene("world");
        Scenes.game.Load(Scenes.game.player.id);
        Assert.Null(world.shipController.userShip);
    }

    [Fact]
    public void TheCurrentSectorsNeighboursAreLoadedWithTheirEntities()
    {
        Assert.Equal(9, world.sectors.Count);
        // With nine sectors, nine distinct coordinates within −1..1 on both axes means exactly the
        // 3×3 block around the start sector.
        Assert.Equal(9, world.sectors.Select(s => (s.sector.x, s.sector.y)).Distinct().Count(c => c.x >= -1 && c.x <= 1 && c.y >= -1 && c.y <= 1));
        foreach (Sector sector in world.sectors)
        {
            Assert.True(sector.gameObject.activeSelf);
            // Each sector spawns one Entity per data entity, placed at the sector's global
            // coordinates and scaled uniformly.
            Assert.Equal(sector.sector.entities.Length, sector.entities.Count);
            foreach (Entity e in sector.entities)
            {
                Assert.Equal(sector.GetGlobalCoord3d(e.entity.x, e.entity.y).ToString(), e.transform.position.ToString());
                Assert.Equal(e.entity.scale, e.transform.localScale.x, 4);
            }
        }
        Sector east = null;
        // Loading a sector that is already loaded hands back the existing one and adds none.
        world.LoadSector(1, 0, s => east = s);
        Assert.Same(world.sectors.Single(s => s.sector.x == 1 && s.sector.y == 0), east);
        Assert.Equal(9, world.sectors.Count);
    }

    [Fact]
    public void FlyingMovesTheShipTheCamerasAndTheBackgrounds()
    {
        Host.Step("ShipCamera.ship Comet#" + comet.id);
        Host.Step("WorldShipController.speed 1");
        // 60 frames at speed 1 bring the ship to z 60.
        Host.Step("frames 59");

        Vector3 at = ship.transform.position;
        Assert.Equal(60f, at.z, 2);
        // The main camera sits 100 above the ship, looking straight down.
        Assert.Equal((at + Vector3.up * 100f).ToString(), Camera.main.transform.position.ToString());
        Assert.Equal(90f, Camera.main.transform.eulerAngles.x, 2);
        ShipCamera background = Object.FindObjectOfType<ShipCamera>();
        Assert.Equal((at.x, at.z), (background.transform.position.x, background.transform.position.z));
        // The background follows the ship in x and z and scrolls by −0.1 times the distance flown.
        Assert.Equal(-0.1f * at.z, background.bgMaterial.mainTextureOffset.y, 3);
        Assert.Equal(0.1f, world.shipController.paralax.GetTextureOffset("_MainTex").y, 3);

        Host.Step("WorldShipController.steering 1");
        Host.Step("frames 89");
        Assert.Equal(150f, ship.transform.eulerAngles.y, 1);
        Vector2 parallax = world.shipController.paralax.GetTextureOffset("_MainTex");
        // Parallax offsets stay wrapped into 0..1.
        Assert.InRange(parallax.x, 0f, 1f);
        Assert.InRange(parallax.y, 0f, 1f);
    }

    [Fact]
    public void CrossingASectorEdgeMakesTheNextSectorCurrent()
    {
        Host.Step("WorldShipController.speed 1");
        // Long enough to pass z 100 into sector (0, 1).
        Host.Step("frames 320");

        Assert.True(ship.transform.position.z > 100f);
        Assert.Equal((0, 1), (world.currentSector.sector.x, world.currentSector.sector.y));
        // The next row of three sectors is added, and sectors with y below 0 are deactivated
        // rather than removed.
        Assert.Equal(12, world.sectors.Count);
        Assert.All(world.sectors, s => Assert.Equal(s.sector.y >= 0, s.gameObject.activeSelf));
    }

    [Fact]
    public void GizmosMarkTheCurrentSectorAndTheAnchors()
    {
        Engine.DrawGizmos();

        var cubes = Gizmos.drawn.Where(d => d.shape == "wirecube").ToList();
        Assert.Equal(Color.blue, cubes.Single(c => c.size.y == 0.15f).color);
        Assert.Equal(8, cubes.Count(c => c.color.Equals(Color.green)));
        // The size filter keeps other red or blue spheres out, so the two red and three blue
        // spheres are the Comet's five anchors.
        var anchorSpheres = Gizmos.drawn.Where(d => d.shape == "sphere" && d.size.x == 0.2f && (d.color.Equals(Color.red) || d.color.Equals(Color.blue))).ToList();
        Assert.Equal(2, anchorSpheres.Count(d => d.color.Equals(Color.red)));
        Assert.Equal(3, anchorSpheres.Count(d => d.color.Equals(Color.blue)));
        Assert.Equal(2, Gizmos.drawn.Count(d => d.shape == "sphere" && d.color.Equals(Color.magenta)));
        Assert.Contains(Gizmos.drawn, d => d.shape == "sphere" && d.color.Equals(Color.green) && d.size.x == 0.4f);
    }
}
