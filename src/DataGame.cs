/*
 * Loads or creates the player through the user handler, then announces the game start to scene
 * objects that handle the game events. Load picks a path from its argument and from PlayerPrefs.
 * Every successful path sets player in its callback and runs __Init, which sends initialize
 * events, then reload and update events. UpdatePlayer and Reload later refresh player from the
 * server and broadcast update events, or reload plus update events, before the optional done
 * callback. CreateUserShip builds a UserShip object that shares this asset's data and player.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[CreateAssetMenu]
[Serializable]
public class DataGame : ScriptableObject
{

    /// <summary>
    /// Source of the user handler that every load and reload goes through.
    /// </summary>
    public Data data;
    public DataUser player;
    public GameUserPanel userPanel;
    public Debugger debuggerPrefab;
    public static Debugger DEBUGGER;

    /// <summary>
    /// PlayerPrefs key holding the last loaded player's id. A missing key or a stored 0 both mean
    /// there is no stored player.
    /// </summary>
    private const string PLAYER_ID_KEY = "PlayerId";

    /// <summary>
    /// forcePlayerLoad selects the path. -1 creates a new user without storing its id. Any other
    /// nonzero value loads that id and stores it. 0 falls back to the stored id. Every path is
    /// asynchronous, so player is set only inside the callbacks.
    /// </summary>
    public void Load(int forcePlayerLoad)
    {
        // create a new user
        if (forcePlayerLoad == -1)
        {
            // The new user's id is not written to PlayerPrefs on this path, so a later Load(0)
            // falls back to whatever id was stored before.
            DataUser newUser = new DataUser();

            data.userHandler.Add(newUser, (DataUser user, WWW www) =>
            {
                // passback
                player = user;

                // run post laods
                __Init();
            });
        }
        // load specific user
        else if (forcePlayerLoad != 0)
        {
            data.userHandler.Retrieve(forcePlayerLoad, (DataUser user, WWW www) =>
            {
                // passback
                player = user;

                // set stored player id
                PlayerPrefs.SetInt(PLAYER_ID_KEY, player.id);

                // run post laods
                __Init();
            });
        }
        // attempt to load a stored id
        else
        {

            // 0 doubles as the no-player marker, both for a missing key and for a stored 0.
            int playerId = 0;
            if (PlayerPrefs.HasKey(PLAYER_ID_KEY))
            {
                playerId = PlayerPrefs.GetInt(PLAYER_ID_KEY);
            }

            // attempt to load it
            if (playerId == 0)
            {

                // With no stored player, a user is created and its id remembered. For example, a
                // new user with id 42 makes the next Load(0) retrieve 42.
                DataUser newUser = new DataUser();

                data.userHandler.Add(newUser, (DataUser user, WWW www) =>
                {
                    // passback
                    player = user;

                    // set stored player ids
                    PlayerPrefs.SetInt(PLAYER_ID_KEY, player.id);

                    // run post laods
                    __Init();
                });
            }

            // load previous user
            else
            {

                // A failed retrieve deletes the stored key before quitting. The next launch then
                // takes the create-new-user path instead of failing on the same id again.
                data.userHandler.Retrieve(playerId, (DataUser user, WWW www) =>
                {
                    // error loading
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        // remove the key
                        PlayerPrefs.DeleteKey(PLAYER_ID_KEY);

                        // exit game
                        Debug.Log("Could not load player. exiting...");
                        // Application.Quit has no effect in the Editor, so there the game keeps
                        // running and __Init is simply never reached.
                        Application.Quit();
                    }
                    // all good
                    else
                    {

                        // passback
                        player = user;

                        // set stored player ids
                        PlayerPrefs.SetInt(PLAYER_ID_KEY, player.id);

                        // run post laods
                        __Init();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Refreshes player from the server, then sends OnGameUpdated to each scene object that handles
    /// IGameUpdatable. done runs once, after that sweep.
    /// </summary>
    public void UpdatePlayer(System.Action<DataUser, WWW> done = null)
    {
        data.userHandler.Reload(player, (DataUser user, WWW www) =>
        {
            // pass it back
            player = user;

            // Scans every active Transform so each active GameObject is visited once.
            // ExecuteEvents.Execute then calls every component on that object that implements the
            // interface.
            Transform[] objs = FindObjectsOfType(typeof(Transform)) as Transform[];

            foreach (Transform obj in objs)
            {

                // execute if we have updatables
                if (ExecuteEvents.CanHandleEvent<IGameUpdatable>(obj.gameObject))
                {

                    // Each object receives its own GameEventData built from this asset.
                    ExecuteEvents.Execute<IGameUpdatable>(obj.gameObject,
                        new GameEventData(this),
                        (IGameUpdatable handler, BaseEventData eventData) => { handler.OnGameUpdated(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
                }
            }

            // Once per reload, after the scene's objects are told.
            if (null != done)
            {
                done(user, www);
            }

        });
    }


    /// <summary>
    /// Works like UpdatePlayer, but each object first gets OnGameReloaded and then OnGameUpdated.
    /// The events go object by object rather than in two separate passes.
    /// </summary>
    public void Reload(System.Action<DataUser, WWW> done = null)
    {
        data.userHandler.Reload(player, (DataUser user, WWW www) =>
        {

            // pass it back
            player = user;

            Transform[] objs = FindObjectsOfType(typeof(Transform)) as Transform[];

            foreach (Transform obj in objs)
            {

                // execute if we have reloadables
                if (ExecuteEvents.CanHandleEvent<IGameReloadable>(obj.gameObject))
                {

                    ExecuteEvents.Execute<IGameReloadable>(obj.gameObject,
                        new GameEventData(this),
                        (IGameReloadable handler, BaseEventData eventData) => { handler.OnGameReloaded(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
                }

                // execute if we have updatables
                if (ExecuteEvents.CanHandleEvent<IGameUpdatable>(obj.gameObject))
                {

                    ExecuteEvents.Execute<IGameUpdatable>(obj.gameObject,
                        new GameEventData(this),
                        (IGameUpdatable handler, BaseEventData eventData) => { handler.OnGameUpdated(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
                }

            }

            // Once per reload, after the scene's objects are told.
            if (null != done)
            {
                done(user, www);
            }
        });
    }

    /// <summary>
    /// Runs only after player is set. It logs the player, then notifies the scene in two passes
    /// over one snapshot. All initialize events finish before any reload or update event, so an
    /// OnGameReloaded handler can rely on every object having been initialized.
    /// </summary>
    private void __Init()
    {

        Debug.Log(string.Format("Loaded player #{0} {1}", player.id, player.name));

        // initialize reloadables
        Debug.Log("Ready for action...");

        // hack to get initial list of scene objects
        Transform[] objs = FindObjectsOfType(typeof(Transform)) as Transform[];

        // execute if we have initializables
        foreach (Transform obj in objs)
        {

            // First pass: only IGameInitializable handlers are called.
            if (ExecuteEvents.CanHandleEvent<IGameInitializable>(obj.gameObject))
            {

                ExecuteEvents.Execute<IGameInitializable>(obj.gameObject,
                    new GameEventData(this),
                    (IGameInitializable handler, BaseEventData eventData) => { handler.OnGameInitialized(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
            }
        }

        // execute if we have reloadables
        foreach (Transform obj in objs)
        {

            // Second pass over the same array: on each object, OnGameReloaded runs before
            // OnGameUpdated, matching Reload. Objects spawned during the first pass are not in
            // this array and miss both passes.
            if (ExecuteEvents.CanHandleEvent<IGameReloadable>(obj.gameObject))
            {

                ExecuteEvents.Execute<IGameReloadable>(obj.gameObject,
                    new GameEventData(this),
                    (IGameReloadable handler, BaseEventData eventData) => { handler.OnGameReloaded(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
            }

            // execute if we have updatables
            if (ExecuteEvents.CanHandleEvent<IGameUpdatable>(obj.gameObject))
            {

                ExecuteEvents.Execute<IGameUpdatable>(obj.gameObject,
                    new GameEventData(this),
                    (IGameUpdatable handler, BaseEventData eventData) => { handler.OnGameUpdated(ExecuteEvents.ValidateEventData<GameEventData>(eventData)); });
            }
        }
    }


    /// <summary>
    /// index points into player.userShips, so player must already be loaded, and an out-of-range
    /// index throws.
    /// </summary>
    public UserShip CreateUserShip(int index)
    {
        return CreateUserShip(player.userShips[index]);
    }

    public UserShip CreateUserShip(DataUserShip userShip)
    {
        // Names the object after the ship; for example, name Scout with id 7 gives Scout#7. The
        // UserShip component is added by the GameObject constructor.
        GameObject go = new GameObject(string.Format("{0}#{1}", userShip.name, userShip.id), typeof(UserShip));

        // These fields are set after the component exists. UserShip's Awake and OnEnable therefore
        // run before data, userShip and user are filled in, while Start runs later.
        go.GetComponent<UserShip>().data = this.data;
        go.GetComponent<UserShip>().userShip = userShip;
        go.GetComponent<UserShip>().user = this.player;

        return go.GetComponent<UserShip>();
    }
}
