/*
 * Rebuilds the hangar ship list: old buttons are destroyed, then one button is made for each
 * player ship, or the empty notice is shown when there are no ships.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarUserShipList : MonoBehaviour {

    public RectTransform panel;
    public GameObject showIfEmpty;
    public HangarUserShipButton buttonPrefab;

	public void Loaded(DataGame game) {

		foreach (Transform child in panel.transform) {
			Destroy(child.gameObject);
		}

		if (game.player.userShips.Length>0) {
			panel.gameObject.SetActive(true);
			showIfEmpty.SetActive(false);
			foreach (DataUserShip userShip in game.player.userShips) {
				HangarUserShipButton button = Instantiate(buttonPrefab);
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
