/*
 * Binds the entity data type and its collection to the entities and entity endpoints used by the
 * generic handler.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataEntityHandler : DataHandler<DataEntity, DataEntities>
{
    public override string endPointCollection { get { return "entities"; } }
    public override string endPointInstance { get { return "entity"; } }

}
