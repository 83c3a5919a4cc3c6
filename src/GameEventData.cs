using UnityEngine.EventSystems;

/// <summary>
/// Data of the game's lifecycle messages: the game that sends them.
/// </summary>
public class GameEventData : BaseEventData {
    public DataGame game;

    public GameEventData(DataGame game) : base(EventSystem.current) {
        this.game = game;
    }
}
