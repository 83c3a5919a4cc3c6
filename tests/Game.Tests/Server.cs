using System;
using System.IO;
using System.Linq;
using Backend;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

/// <summary>The game server stand-in, started once in the test process on a free loopback port.</summary>
public static class Server
{
    static string __url;

    public static string Url
    {
        get
        {
            if (__url != null) return __url;
            WebApplication app = GameServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            app.Start();
            Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
            return __url = app.Urls.First() + "/";
        }
    }
}
