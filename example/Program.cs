// The host's part: `dotnet run --project example -- SCENE [STEP ...]`.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs one scene from the command line: checks that the first argument is a scene name, starts it,
/// applies the remaining arguments as steps and prints the screen.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.names.Contains(args[0]))
        {
            Console.WriteLine("usage: SCENE [STEP ...], SCENE one of " + string.Join(", ", Scenes.names));
            return 2;
        }
        Host.Start(Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:5080/", args[0]);
        foreach (string step in args.Skip(1))
        {
            // Once a step has made the application quit, the remaining steps are not run.
            if (Engine.quit) break;
            Host.Step(step);
        }
        Console.WriteLine(Engine.quit ? "The application quit." : Host.Screen());
        return 0;
    }
}
