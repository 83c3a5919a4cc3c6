using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag handle on an anchor in the garage: a drag from one handle dropped on another binds the
/// loose module to the ship at those two anchors.
/// </summary>
public class GarageAnchorDragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IDropHandler {

    public ShipModuleAnchor anchor;

    public void OnBeginDrag(PointerEventData eventData) {
        FindObjectOfType<GarageUserShipBuilder>().from = anchor;
    }

    public void OnDrag(PointerEventData eventData) {}

    /// <summary>
    /// The anchor on the ship is the binding's from, the loose module's anchor its to, whichever
    /// way the drag went.
    /// </summary>
    public void OnDrop(PointerEventData eventData) {
        GarageUserShipBuilder builder = FindObjectOfType<GarageUserShipBuilder>();
        builder.to = anchor;
        bool fromLoose = builder.from.transform.parent.GetComponent<ShipModule>() == builder.shipModule;
        ShipModuleAnchor shipAnchor = fromLoose ? builder.to : builder.from;
        ShipModuleAnchor looseAnchor = fromLoose ? builder.from : builder.to;
        builder.userShipBuilder.AddUserShipModuleBinding(
            shipAnchor.transform.parent.GetComponent<ShipModule>().userShipModule,
            looseAnchor.transform.parent.GetComponent<ShipModule>().userShipModule,
            shipAnchor.anchor, looseAnchor.anchor, delegate() {
                builder.game.Reload(null);
            });
    }
}
