using UnityEngine;

/// <summary>
/// Entity type object.
/// </summary>
public class EntityType : MonoBehaviour, IData<DataEntityType> {
  public DataEntityType entityType = new DataEntityType();

  public void SetDataObject(DataEntityType obj) {
    entityType = obj;
  }
}
