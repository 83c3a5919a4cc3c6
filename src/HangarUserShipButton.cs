/*
 * Labels a hangar list button with its ship's name and, on click, has the scene's HangarInitiator
 * load that ship; userShip must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HangarUserShipButton : MonoBehaviour, IPointerClickHandler {

    public DataUserShip userShip;
    public Text label;

    public void Start() {
        HangarInitiator hangar = FindObjectOfType<HangarInitiator>();
		GetComponent<Button>().onClick.AddListener(delegate {
            if (hangar != null) hangar.LoadUserShip(userShip);
        });

        label.text = userShip.name;
    }

    public void OnPointerClick(PointerEventData evtData) {}
}
