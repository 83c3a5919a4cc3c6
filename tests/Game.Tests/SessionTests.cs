/*
 * Checks how the session finds its player: the id kept in PlayerPrefs under PlayerId, what happens
 * once the server no longer has that user, forced loads through Load, the order of scene callbacks
 * around Reload, and CreateUserShip naming. There is no shared constructor, so each test starts
 * its own scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SessionTests
{
    const string KEY = "PlayerId";

    static string Panel() { return Object.FindObjectOfType<GameUserPanel>().label.text; }

    [Fact]
    public void AStoredPlayerLoadsAgainUntilTheServerLosesIt()
    {
        PlayerPrefs.DeleteKey(KEY);
        Host.Start(Server.Url, "hangar");
        int id = PlayerPrefs.GetInt(KEY);
        // A new player starts with 500 matter.
        Assert.Equal(string.Format("Player {0}: 500 matter", id), Panel());

        Host.Start(Server.Url, "hangar");
        Assert.Equal(id, Scenes.game.player.id);

        // Deleting the user on the server makes the next start quit and drop the stored id; the
        // start after that creates a new player.
        Backend.GameServer.users.rows.Remove(Backend.GameServer.users.Get(id));
        Host.Start(Server.Url, "hangar");
        Assert.True(Engine.quit);
        Assert.False(PlayerPrefs.HasKey(KEY));

        Host.Start(Server.Url, "hangar");
        Assert.NotEqual(id, PlayerPrefs.GetInt(KEY));
    }

    [Fact]
    public void ForcedLoadsMakeANewUserOrLoadAndStoreOne()
    {
        Host.Start(Server.Url, "shop");
        int stored = PlayerPrefs.GetInt(KEY);

        // Load(-1) makes a new user without replacing the stored id, while Load with an existing
        // id stores it.
        Scenes.game.Load(-1);
        int made = Scenes.game.player.id;
        Assert.NotEqual(stored, made);
        Assert.Equal(stored, PlayerPrefs.GetInt(KEY));

        Scenes.game.Load(made);
        Assert.Equal(made, PlayerPrefs.GetInt(KEY));
    }

    class Updatable : MonoBehaviour, IGameUpdatable
    {
        public List<string> told;
        public void OnGameUpdated(GameEventData eventData) { told.Add("updated"); }
    }

    [Fact]
    public void TheSceneIsToldInOrderAndDoneRunsOncePerReload()
    {
        var told = new List<string>();
        // The empty scene has no Game object, yet each callback still runs once.
        Engine.buildScene = name => { };
        Engine.LoadScene("empty");
        int done = 0;
        Scenes.game.Reload((user, www) => done++);
        Scenes.game.UpdatePlayer((user, www) => done++);
        Assert.Equal(2, done);

        // This scene has a Game bound to Scenes.game and a component that receives game updates.
        Engine.buildScene = name =>
        {
            Game game = new GameObject("Game").AddComponent<Game>();
            game.game = Scenes.game;
            game.onInitialized.AddListener(g => told.Add("initialised"));
            game.onReloaded.AddListener(g => told.Add("reloaded"));
            new GameObject("Panel").AddComponent<Updatable>().told = told;
        };
        Engine.LoadScene("game");
        Engine.Frame();
        Scenes.game.Reload((user, www) => done++);
        // Loading yields initialised, reloaded, updated; the Reload adds reloaded then updated,
        // and its callback brings done to 3.
        Assert.Equal(new[] { "initialised", "reloaded", "updated", "reloaded", "updated" }, told);
        Assert.Equal(3, done);
    }

    [Fact]
    public void CreateUserShipMakesTheNamedShip()
    {
        Host.Start(Server.Url, "hangar");
        DataUserShip ship = new DataUserShip { id = 7, name = "Scout" };

        UserShip made = Scenes.game.CreateUserShip(ship);

        // The object is named name#id and holds both the ship and the current player.
        Assert.Equal("Scout#7", made.name);
        Assert.Same(ship, made.userShip);
        Assert.Same(Scenes.game.player, made.user);
    }
}
