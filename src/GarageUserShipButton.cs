/*
 * Labels a garage list button with its ship's name and, on click, has the scene's
 * GarageUserShipBuilder preview that ship; userShip must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GarageUserShipButton : MonoBehaviour, IPointerClickHandler {

    public DataUserShip userShip;
    public Text label;

    public void Start() {
        GarageUserShipBuilder builder = FindObjectOfType<GarageUserShipBuilder>();
		GetComponent<Button>().onClick.AddListener(delegate {
            if (builder != null) {
                builder.LoadUserShip(userShip);
            }
        });

        label.text = userShip.name;
    }


    public void OnPointerClick(PointerEventData evtData) {}
}
