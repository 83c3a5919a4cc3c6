/*
 * Rebuilds the garage ship list: every old button is destroyed, then one button per player ship is
 * created and given its ship, or the empty notice is shown instead. Each button reads its ship
 * later, in its own Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageUserShipList : MonoBehaviour {

    public RectTransform panel;
    public GameObject showIfEmpty;
    public GarageUserShipButton buttonPrefab;

    public void Loaded(DataGame game) {

        foreach (Transform child in panel.transform) {
            Destroy(child.gameObject);
        }

        if (game.player.userShips.Length>0) {
            panel.gameObject.SetActive(true);
            showIfEmpty.SetActive(false);
            foreach (DataUserShip userShip in game.player.userShips) {
                GarageUserShipButton button = Instantiate(buttonPrefab);
                button.name = userShip.name;
                button.transform.SetParent(panel.transform);
                button.userShip = userShip;
            }
        } else {
            panel.gameObject.SetActive(false);
            showIfEmpty.SetActive(true);
        }

    }

}
