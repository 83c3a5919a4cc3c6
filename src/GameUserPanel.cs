using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's name and matter whenever the game updates.
/// </summary>
public class GameUserPanel : MonoBehaviour, IGameUpdatable {

    public Text label;

    public void OnGameUpdated(GameEventData eventData) {
        label.text = string.Format("{0}: {1} matter", eventData.game.player.name, eventData.game.player.matter);
    }
}
