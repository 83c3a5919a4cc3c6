using UnityEngine;

/// <summary>
/// An entity of a sector, placed at its sector-relative x, y and its scale.
/// </summary>
public class Entity : MonoBehaviour {
  public Sector sector;
  public DataEntity entity;

  public void Start() {
    transform.position = sector.GetGlobalCoord3d(entity.x, entity.y);
    transform.localScale = Vector3.one * entity.scale;
  }
}
