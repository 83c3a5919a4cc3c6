/*
 * Holds a module type and its label and button; ShopShipModuleTypeList fills them and wires the
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopShipModuleTypeButton : MonoBehaviour, IPointerClickHandler {

    public DataShipModuleType shipModuleType;
    public Text label;
    public Button button;

    public void OnPointerClick(PointerEventData evtData) {}
}
