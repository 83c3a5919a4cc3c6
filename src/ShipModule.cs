/*
 * Holds a ship module's catalogue data and its per-ship instance data, and creates child anchor
 * objects from the catalogue's anchor list. LoadAnchors builds them only when the module has none
 * yet, so repeated calls return the existing ones, and UnloadAnchors clears them so the next load
 * rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ship module object.
/// </summary>
public class ShipModule : MonoBehaviour, IData<DataShipModule> {
  const float SCALE = 0.2f;
  public Data data;
  public DataUserShipModule userShipModule = new DataUserShipModule();
  public DataShipModule shipModule = new DataShipModule();

  public void SetDataObject(DataShipModule obj) {
    // Replaces the default instance the field was created with.
    shipModule = obj;
  }

  public ShipModuleAnchor[] LoadAnchors() {
    // Nested anchors count too, since GetComponentsInChildren searches the whole hierarchy below
    // this module.
    if (GetComponentsInChildren<ShipModuleAnchor>().Length == 0) {
      List<ShipModuleAnchor> anchors = new List<ShipModuleAnchor>();
      foreach (DataShipModuleAnchor anchor in shipModule.shipModuleAnchors) {
        GameObject anchorObject = new GameObject();
        anchorObject.transform.SetParent(transform);
        anchorObject.name = string.Format("archor#{0}", anchor.id);
        ShipModuleAnchor anchorComponent = anchorObject.AddComponent<ShipModuleAnchor>(); 
        anchorComponent.anchor = anchor;
        anchorComponent.data = data;
        anchorComponent.SetPosition();
        anchors.Add(anchorComponent);
      }
      return anchors.ToArray();
    }
    else {
      return GetComponentsInChildren<ShipModuleAnchor>();
    }
  }

  public void UnloadAnchors() {
    foreach (ShipModuleAnchor anchor in GetComponentsInChildren<ShipModuleAnchor>()) {
      // Immediate destruction lets a following LoadAnchors in the same frame find no anchors and
      // rebuild them.
      DestroyImmediate(anchor.gameObject);
    }
  }

  /// <summary>
  /// Returns a ship module anchor instance by its id.
  /// </summary>
  /// <returns>The anchor.</returns>
  public ShipModuleAnchor GetAnchor(int id) {
    foreach (ShipModuleAnchor anchor in GetComponentsInChildren<ShipModuleAnchor>()) {
      if (anchor.anchor.id == id) {
        return anchor;
      }
    }
    return null;
  }

  public void OnDrawGizmos() {
    // Yellow means an instance without a module type, magenta both, white a type only, black
    // neither.
    if (userShipModule.id != 0 && shipModule.shipModuleType.id == 0) {
      Gizmos.color = Color.yellow;
    }
    else if (userShipModule.id != 0 && shipModule.shipModuleType.id != 0) {
      Gizmos.color = Color.magenta;
    }
    else if (shipModule.shipModuleType.id != 0) {
      Gizmos.color = Color.white;
    }
    else {
      Gizmos.color = Color.black;
    }
    Gizmos.DrawLine(transform.position, transform.position + transform.forward.normalized * 1f);
    Gizmos.DrawSphere(transform.position, SCALE);
  }
}
