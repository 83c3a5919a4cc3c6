/*
 * Serves entity types from the entitytypes and entitytype endpoints and can spawn their prefabs
 * with an EntityType component attached.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataEntityTypeHandler : DataHandlerObject<DataEntityType, DataEntityTypes, EntityType>
{
	public override string endPointCollection { get { return "entitytypes"; } }
	public override string endPointInstance { get { return "entitytype"; } }
}
