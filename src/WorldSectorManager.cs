/*
 * Loads world sectors and places the player's ship. InitializeUserShip picks the ship whose id the
 * hangar stored, or else the first ship, loads its sector, then builds the ship there and hands it
 * to the camera and the controller. Loaded sectors are cached in sectors. A cached sector goes to
 * the callback at once; otherwise it is requested and built from entity prefabs. Setting
 * currentSector loads it and activates or deactivates each cached sector by IsNeighborOfCurrent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldSectorManager : MonoBehaviour {

    public static readonly string LOAD_SHIP_ID_KEY = "LOAD_SHIP_ID_KEY";
    public DataGame game;
    public WorldShipController shipController;
    public WorldShipCamera shipCamera;
    private Sector __currentSector;
    public List<Sector> sectors = new List<Sector>();

    public void Start() {
        // Replaces the list, dropping any entries set in the inspector.
        sectors = new List<Sector>();
    }

    public Sector currentSector {
        get {
            return __currentSector;
        } set {
            // Assigning the current sector again does nothing; value must not be null, since its
            // sector is logged.
            if (value != __currentSector) {
                Debug.Log(string.Format("sector #{0}@{1},{2} is current", value.sector.id.ToString(), value.sector.x.ToString(), value.sector.y.ToString()));
                __currentSector = value;
                // The new sector is loaded before every cached sector's active state is refreshed
                // against it.
                value.LoadAll();
                foreach (Sector sector in sectors) {
                    if (sector.IsNeighborOfCurrent()) {
                        sector.Activate();
                    } else {
                        sector.Deactivate();
                    }
                }
            }
        }
    }


    public void InitializeUserShip(DataGame game) {

        if (PlayerPrefs.HasKey(WorldSectorManager.LOAD_SHIP_ID_KEY)) {
            int shipId = PlayerPrefs.GetInt(WorldSectorManager.LOAD_SHIP_ID_KEY);
            foreach (DataUserShip ship in game.player.userShips) {
                if (ship.id == shipId) {
                    // The callback may run after a server reply; the key is deleted right away
                    // either way.
                    LoadSector(ship.sectorId, delegate(Sector sector) {
                        __InitializeUserShip(sector, ship);
                    });
                    PlayerPrefs.DeleteKey(WorldSectorManager.LOAD_SHIP_ID_KEY);
                    return;
                }
            }
            // An unknown id only deletes the key and falls through to the first ship; the warning
            // below is logged whenever this fallback runs.
            PlayerPrefs.DeleteKey(WorldSectorManager.LOAD_SHIP_ID_KEY);
        }
            
        if (game.player.userShips.Length>0) {
            Debug.LogWarning("The ship id was not found and the first ship coords have been loaded...");
            LoadSector(game.player.userShips[0].sectorId, delegate(Sector sector) {
                __InitializeUserShip(sector, game.player.userShips[0]);
            });
        } else {
            Debug.LogWarning("No ships available...");
        }
    }

    private void __InitializeUserShip(Sector sector, DataUserShip userShip) {
        // currentSector is set before the ship is created, so its sector and neighbours are
        // already active.
        this.currentSector = sector;

        UserShip ship = game.CreateUserShip(userShip);
        ship.BuildShip();
        // The stored x and y are converted to world space through the sector.
        ship.transform.position = sector.GetGlobalCoord3d(userShip.x, userShip.y);
        ship.shipRotation = userShip.rotation;

        this.shipCamera.userShip = ship;
        this.shipController.userShip = ship;
    }
    
    public void LoadSector(int x, int y, System.Action<Sector> done=null) {
        Debug.Log(string.Format("loading sector @{0},{1}...", x.ToString(), y.ToString()));
        // Cache lookup by grid coordinates; the Unity bool test is false for null or destroyed
        // sectors.
        Sector sector = sectors.Find(delegate(Sector s) { return s.sector.x == x && s.sector.y == y; });
        if (sector) {
            Debug.Log(string.Format("loading sector #{0}@{1},{2}...", sector.sector.id.ToString(), sector.sector.x.ToString(), sector.sector.y.ToString()));
            if (done != null) done(sector);
        } else {
            Debug.Log(string.Format("requesting sector @{0},{1}...", x.ToString(), y.ToString()));
            // Not cached: the sector is built and the callback runs only when the reply arrives.
            game.data.sectorHandler.RetrieveFromCoordinate(x, y, delegate(DataSectorEntities dataSector, WWW www) {
                __LoadSector(dataSector, done);
            });
        }
    }

    public void LoadSector(int id, System.Action<Sector> done=null) {
        Debug.Log(string.Format("loading sector #{0}...", id.ToString()));
        // Same as the coordinate version, with the cache looked up by id.
        Sector sector = sectors.Find(delegate(Sector s) { return s.sector.id == id; });
        if (sector) {
            Debug.Log(string.Format("loading sector #{0}@{1},{2}...", sector.sector.id.ToString(), sector.sector.x.ToString(), sector.sector.y.ToString()));
            if (done != null) done(sector);
        } else {
            Debug.Log(string.Format("requesting sector #{0}...", id.ToString()));
            game.data.sectorHandler.RetrieveById(id, delegate(DataSectorEntities dataSector, WWW www) {
                __LoadSector(dataSector, done);
            });
        }
    }

    private void __LoadSector(DataSectorEntities dataSector, System.Action<Sector> done) {
        Debug.Log(string.Format("loading sector #{0}@{1},{2}...", dataSector.id.ToString(), dataSector.x.ToString(), dataSector.y.ToString()));
        // Each sector gets its own new GameObject with a Sector component.
        Sector s = new GameObject().AddComponent<Sector>();
        s.name = string.Format("sector#{0}@{1},{2}", dataSector.id.ToString(), dataSector.x.ToString(), dataSector.y.ToString());
        s.sector = dataSector;
        foreach (DataEntity entity in s.sector.entities) {
            GameObject prefab = game.data.entityTypeHandler.GetPrefab(entity.entityTypeId);
            GameObject g = Instantiate(prefab);
            // Prefabs without an Entity component get one, so every entity can be linked to its
            // sector.
            if (g.GetComponent<Entity>() == null) { g.AddComponent<Entity>(); }
            Entity e = g.GetComponent<Entity>();
            e.sector = s;
            e.entity = entity;
            e.transform.parent = s.transform;
            s.entities.Add(e);
        }

        s.sectorManager = this;
        // Its active state is set from the current sector at the time it is built.
        if (s.IsNeighborOfCurrent()) {
            s.Activate();
        } else {
            s.Deactivate();
        }

        // Cached before the callback, so a later lookup finds it without a request.
        this.sectors.Add(s);
        if (done != null) done(s);
    }

}
