// Stand-in for the game's web backend: `dotnet run --project stubs/GameServer --urls http://localhost:5080`.
// Its state is in memory, seeded at start from catalogue.json; the setting StartingMatter (500 by
// default, e.g. `--StartingMatter 300`) is a new user's matter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Backend
{
    public static class GameServer
    {
        static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true };
        static readonly Random __random = new Random();
        public static Table<User> users;
        public static Table<UserShip> ships;
        public static Table<UserShipModule> modules;
        public static Table<Binding> bindings;
        public static Table<ShipModuleType> shipModuleTypes;
        public static Table<ShipModule> shipModules;
        public static Table<Anchor> anchors;
        public static Table<EntityType> entityTypes;
        public static Table<Entity> entities;
        public static Table<Sector> sectors;

        public static void Main(string[] args) { Create(args).Run(); }

        public static WebApplication Create(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            WebApplication app = builder.Build();
            float startingMatter = app.Configuration.GetValue("StartingMatter", 500f);

            users = new Table<User>();
            ships = new Table<UserShip>();
            modules = new Table<UserShipModule>();
            bindings = new Table<Binding>();
            shipModuleTypes = new Table<ShipModuleType>();
            shipModules = new Table<ShipModule>();
            anchors = new Table<Anchor>();
            entityTypes = new Table<EntityType>();
            entities = new Table<Entity>();
            sectors = new Table<Sector>();
            Catalogue catalogue = JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogue.json")), JSON);
            catalogue.shipModuleTypes.ForEach(r => shipModuleTypes.Add(r));
            catalogue.shipModules.ForEach(r => shipModules.Add(r));
            catalogue.shipModuleAnchors.ForEach(r => anchors.Add(r));
            catalogue.entityTypes.ForEach(r => entityTypes.Add(r));

            Map(app, "users", "user", "users", users, u =>
            {
                u.matter = startingMatter;
                if (u.name == "") u.name = "Player " + u.id;
            });
            // A new ship sits at the middle of sector (0, 0); a deleted one's modules return to unused.
            Map(app, "userships", "usership", "userShips", ships, s =>
            {
                s.sectorId = SectorAt(0, 0).id;
                s.x = s.y = 0.5f;
            }, s =>
            {
                ships.rows.Remove(s);
                foreach (Binding core in s.userShipModuleBindings.Where(b => b.parentBindingId == 0)) Unbind(core);
            });
            Map(app, "usershipmodules", "usershipmodule", "userShipModules", modules);
            Map(app, "usershipmodulebindings", "usershipmodulebinding", "userShipModuleBindings", bindings, Bind, Unbind);
            Map(app, "shipmoduletypes", "shipmoduletype", "shipModuleTypes", shipModuleTypes);
            Map(app, "shipmodules", "shipmodule", "shipModules", shipModules);
            Map(app, "shipmoduleanchors", "shipmoduleanchor", "shipModuleAnchors", anchors);
            Map(app, "entitytypes", "entitytype", "entityTypes", entityTypes);
            Map(app, "entities", "entity", "entities", entities);
            Map(app, "sectors", "sector", "sectors", sectors);
            app.MapGet("sector/{x:int}/{y:int}", (int x, int y) => Reply(SectorAt(x, y), "sector", 0));

            app.MapPost("usershipmodule/purchase", async (HttpRequest request) =>
            {
                IFormCollection form = await request.ReadFormAsync();
                User user = users.Get(int.Parse(form["userId"]));
                ShipModule module = shipModules.Get(int.Parse(form["shipModuleId"]));
                if (user == null || module == null) return Error(404, "no such user or ship module");
                if (user.matter < module.cost) return Error(400, string.Format("{0} costs {1}, the user has {2} matter", module.name, module.cost, user.matter));
                user.matter -= module.cost;
                UserShipModule bought = modules.Add(new UserShipModule { userId = user.id, shipModuleId = module.id, paid = module.cost, purchased = DateTime.UtcNow.ToString("s") });
                return Reply(bought, "usershipmodule", bought.id);
            });
            app.MapPost("usershipmodule/{id:int}/sell", async (int id, HttpRequest request) =>
            {
                User user = users.Get(int.Parse((await request.ReadFormAsync())["userId"]));
                UserShipModule module = modules.Get(id);
                if (user == null || module == null || module.userId != user.id) return Error(404, string.Format("no usershipmodule #{0} of that user", id));
                foreach (Binding b in bindings.rows.Where(b => b.userShipModuleToId == id).ToList()) Unbind(b);
                modules.rows.Remove(module);
                user.matter += module.paid / 2f;
                return Reply(module, "usershipmodule", id);
            });
            return app;
        }

        /// <summary>
        /// GET collection; GET instance/{id}; POST instance creates; POST instance/{id} edits; GET
        /// instance/{id}/delete.
        /// </summary>
        static void Map<T>(WebApplication app, string collection, string instance, string list, Table<T> table, Action<T> created = null, Action<T> delete = null) where T : Record, new()
        {
            app.MapGet(collection, () => Results.Json(new Dictionary<string, object> { [list] = table.rows }, JSON));
            app.MapGet(instance + "/{id:int}", (int id) => Reply(table.Get(id), instance, id));
            app.MapPost(instance, async (HttpRequest request) =>
            {
                T row = new T();
                Fill(row, await request.ReadFormAsync());
                table.Add(row);
                created?.Invoke(row);
                return Reply(row, instance, row.id);
            });
            app.MapPost(instance + "/{id:int}", async (int id, HttpRequest request) =>
            {
                T row = table.Get(id);
                if (row != null) Fill(row, await request.ReadFormAsync());
                return Reply(row, instance, id);
            });
            app.MapGet(instance + "/{id:int}/delete", (int id) =>
            {
                T row = table.Get(id);
                if (row != null) (delete ?? (r => table.rows.Remove(r)))(row);
                return Reply(row, instance, id);
            });
        }

        static IResult Reply(Record row, string instance, int id)
        {
            return row == null ? Error(404, string.Format("no {0} #{1}", instance, id)) : Results.Json((object)row, JSON);
        }

        static IResult Error(int status, string message) { return Results.Json(new { error = message }, JSON, statusCode: status); }

        /// <summary>Sets each field that the form names, but the id.</summary>
        static void Fill(Record row, IFormCollection form)
        {
            foreach (FieldInfo f in row.GetType().GetFields())
            {
                if (f.Name == "id" || !form.TryGetValue(f.Name, out var values)) continue;
                string v = values.ToString();
                f.SetValue(row, f.FieldType == typeof(JsonNode) ? JsonNode.Parse(v)
                    : f.FieldType == typeof(bool) ? v == "1" || v == "true"
                    : Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>The binding's parent is the ship's binding to its from-module (none for a core); its to-module joins the ship.</summary>
        static void Bind(Binding b)
        {
            b.parentBindingId = bindings.rows.Find(p => p != b && p.userShipId == b.userShipId && p.userShipModuleToId == b.userShipModuleFromId)?.id ?? 0;
            UserShipModule to = modules.Get(b.userShipModuleToId);
            if (to != null) to.userShipId = b.userShipId;
        }

        /// <summary>Deletes the binding and those under it; modules that no binding uses return to unused.</summary>
        static void Unbind(Binding b)
        {
            bindings.rows.Remove(b);
            foreach (Binding child in bindings.rows.Where(c => c.parentBindingId == b.id).ToList()) Unbind(child);
            foreach (UserShipModule m in modules.rows.Where(m => !bindings.rows.Any(x => x.userShipModuleToId == m.id))) m.userShipId = 0;
        }

        /// <summary>The sector there, made on its first visit with a few entities of random types.</summary>
        static Sector SectorAt(int x, int y)
        {
            Sector sector = sectors.rows.Find(s => s.x == x && s.y == y);
            if (sector != null) return sector;
            sector = sectors.Add(new Sector { x = x, y = y });
            for (int i = __random.Next(2, 6); i > 0; i--)
            {
                EntityType type = entityTypes.rows[__random.Next(entityTypes.rows.Count)];
                entities.Add(new Entity
                {
                    sectorId = sector.id, entityTypeId = type.id, variant = __random.Next(3),
                    x = __Range(0f, 1f), y = __Range(0f, 1f), scale = __Range(1f, 5f), matter = __Range(10f, 100f),
                    matterGeneration = __Range(type.minMatterGeneration, type.maxMatterGeneration),
                });
            }
            return sector;
        }

        static float __Range(float min, float max) { return min + (float)__random.NextDouble() * (max - min); }
    }
}
