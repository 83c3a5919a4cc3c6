using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The start of every game scene: loads the player and raises the game's events, which the scene
/// wires to its controllers.
/// </summary>
public class Game : MonoBehaviour, IGameInitializable, IGameReloadable {

    public DataGame game;
    public UnityEvent<DataGame> onInitialized = new UnityEvent<DataGame>();
    /// <summary>
    /// Raised on the first load and on every reload.
    /// </summary>
    public UnityEvent<DataGame> onReloaded = new UnityEvent<DataGame>();

    void Start() {
        game.Load(0);
    }

    public void Reload(System.Action<DataUser, WWW> done) {
        game.Reload(done);
    }

    public void OnGameInitialized(GameEventData eventData) {
        onInitialized.Invoke(eventData.game);
    }

    public void OnGameReloaded(GameEventData eventData) {
        onReloaded.Invoke(eventData.game);
    }
}
