// Stand-in for the game's web backend: its records, each the JSON of its client Data* class's
// fields; the read-only properties are worked out from the other records when a record is sent.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using static Backend.GameServer;

namespace Backend
{
    public class Record
    {
        public int id;
    }

    public class Table<T> where T : Record
    {
        public readonly List<T> rows = new List<T>();
        int __next;

        public T Add(T row)
        {
            if (row.id == 0) row.id = __next + 1;
            __next = System.Math.Max(__next, row.id);
            rows.Add(row);
            return row;
        }

        public T Get(int id) { return rows.Find(r => r.id == id); }
    }

    public class User : Record
    {
        public string name = "";
        public float matter;
        public UserShip[] userShips { get { return ships.rows.Where(s => s.userId == id).ToArray(); } }
        public UserShipModule[] unusedUserShipModules { get { return modules.rows.Where(m => m.userId == id && m.userShipId == 0).ToArray(); } }
    }

    public class UserShip : Record
    {
        public string name = "";
        public int userId;
        public int sectorId;
        public float x, y, rotation;
        public UserShipModule[] userShipModules { get { return modules.rows.Where(m => m.userShipId == id).ToArray(); } }
        public Binding[] userShipModuleBindings { get { return bindings.rows.Where(b => b.userShipId == id).ToArray(); } }
        /// <summary>Once the ship has a core binding.</summary>
        public bool playable { get { return userShipModuleBindings.Any(b => b.userShipModuleFromId == 0); } }

        float __Sum(System.Func<ShipModule, float> stat) { return userShipModules.Sum(m => stat(shipModules.Get(m.shipModuleId))); }
        public float healthCapacity { get { return __Sum(m => m.healthCapacity); } }
        public float healthGeneration { get { return __Sum(m => m.healthGeneration); } }
        public float energyCapacity { get { return __Sum(m => m.energyCapacity); } }
        public float energyGeneration { get { return __Sum(m => m.energyGeneration); } }
        public float steering { get { return __Sum(m => m.steering); } }
        public float speed { get { return __Sum(m => m.speed); } }
        public float health { get { return healthCapacity; } }
        public float energy { get { return energyCapacity; } }
    }

    public class UserShipModule : Record
    {
        public int userId, shipModuleId, userShipId;
        public float paid;
        public string purchased = "";
    }

    public class Binding : Record
    {
        public int userShipId, userShipModuleFromId, userShipModuleToId, shipModuleAnchorFromId, shipModuleAnchorToId, parentBindingId;
    }

    /// <summary>A record that the client holds with a prefab: sent as {"instanceID": prefabInstanceId}.</summary>
    public class PrefabRecord : Record
    {
        public string name = "";
        public int prefabInstanceId;
        public object prefab { get { return new { instanceID = prefabInstanceId }; } }
    }

    public class ShipModuleType : PrefabRecord { }

    public class ShipModule : PrefabRecord
    {
        public int shipModuleTypeId, cost;
        public float healthCapacity, healthGeneration, energyCapacity, energyGeneration, energyConsumption, steering, speed;
        public string energyConsumptionType = "none";
        public ShipModuleType shipModuleType { get { return shipModuleTypes.Get(shipModuleTypeId); } }
        public Anchor[] shipModuleAnchors { get { return anchors.rows.Where(a => a.shipModuleId == id).ToArray(); } }
    }

    public class Anchor : Record
    {
        public int shipModuleId;
        /// <summary>{"position": {x, y, z}, "rotation": {x, y, z, w}}</summary>
        public JsonNode transformData = new JsonObject();
        public bool isHull;
    }

    public class EntityType : PrefabRecord
    {
        public float minMatterGeneration, maxMatterGeneration;
    }

    public class Entity : Record
    {
        public float x, y, scale, matter, matterGeneration;
        public int variant, entityTypeId, sectorId;
    }

    public class Sector : Record
    {
        public int x, y, currentClaimedUserId, dicoveredUserId;
        public Entity[] entities { get { return GameServer.entities.rows.Where(e => e.sectorId == id).ToArray(); } }
    }

    /// <summary>The catalogue file's lists.</summary>
    public class Catalogue
    {
        public List<ShipModuleType> shipModuleTypes = new List<ShipModuleType>();
        public List<ShipModule> shipModules = new List<ShipModule>();
        public List<Anchor> shipModuleAnchors = new List<Anchor>();
        public List<EntityType> entityTypes = new List<EntityType>();
    }
}
