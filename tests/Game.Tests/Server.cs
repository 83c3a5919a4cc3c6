/*
 * Provides the backend URL for the tests, starting the backend on first use, and builds a
 * ready-made two-module ship for the current player.
 */
using System;
using System.IO;
using System.Linq;
using Backend;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

/// <summary>The game server stand-in, started once in the test process on a free loopback port.</summary>
public static class Server
{
    /// <summary>
    /// Cached URL, null until Url is first read.
    /// </summary>
    static string __url;

    public static string Url
    {
        get
        {
            if (__url != null) return __url;
            // Port 0 lets the OS pick a free port; the bound address is read back from app.Urls
            // after Start.
            WebApplication app = GameServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            app.Start();
            // Each test process gets a fresh, Guid-named JSON path in the temp folder through
            // PLAYER_PREFS_FILE.
            Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
            // Later reads return this cached value without starting another server.
            return __url = app.Urls.First() + "/";
        }
    }
}

public static class Ships
{
    /// <summary>A new ship of the player with a Core and, on the core's right anchor, a Thruster.</summary>
    public static DataUserShip CoreAndThruster(string name)
    {
        Data data = Scenes.data;
        DataUser player = Scenes.game.player;
        // Assumes the player has no unused modules yet, so after UpdatePlayer these two purchases
        // are the first two unused entries.
        data.userShipModuleHandler.Purchase(player.id, 1);
        data.userShipModuleHandler.Purchase(player.id, 3);
        DataUserShip ship = new DataUserShip { userId = player.id, name = name };
        data.userShipHandler.Add(ship);
        Scenes.game.UpdatePlayer();
        DataUserShipModule core = player.unusedUserShipModules[0], thruster = player.unusedUserShipModules[1];
        // A binding with no from module places the core as the ship's root.
        data.userShipModuleBindingHandler.Add(new DataUserShipModuleBinding { userShipId = ship.id, userShipModuleToId = core.id });
        data.userShipModuleBindingHandler.Add(new DataUserShipModuleBinding { userShipId = ship.id, userShipModuleFromId = core.id, userShipModuleToId = thruster.id, shipModuleAnchorFromId = 4, shipModuleAnchorToId = 8 });
        return ship;
    }
}
