/*
 * Marks a connection point on a ship module and records the binding that uses it.
 */
using UnityEngine;

/// <summary>
/// Ship module anchor object.
/// </summary>
public class ShipModuleAnchor : MonoBehaviour {
  const float SCALE = 0.2f;
  public DataShipModuleAnchor anchor;
  public DataUserShipModuleBinding binding;
  public Data data;

  public void SetPosition() {
    // Both values are local, so the anchor sits relative to its parent module.
    transform.localRotation = anchor.transformData.rotation;
    transform.localPosition = anchor.transformData.position;
  }

  public void OnDrawGizmos() {
    Gizmos.color = anchor.isHull ? Color.red : Color.blue;
    Gizmos.DrawLine(transform.position, transform.position + transform.forward.normalized * 1f);
    Gizmos.DrawSphere(transform.position, SCALE);
  }
}
