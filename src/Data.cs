/*
 * Serializable asset holding one reference to each data handler, so scripts can reach the entity,
 * sector, ship module and user endpoints through a single object.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute]
public class Data : ScriptableObject
{
	public DataEntityHandler entityHandler;
	public DataEntityTypeHandler entityTypeHandler;
	public DataSectorHandler sectorHandler;
	public DataShipModuleHandler shipModuleHandler;
	public DataShipModuleAnchorHandler shipModuleAnchorHandler;
	public DataShipModuleTypeHandler shipModuleTypeHandler;
	public DataUserHandler userHandler;
	public DataUserShipHandler userShipHandler;
	public DataUserShipModuleHandler userShipModuleHandler;
	public DataUserShipModuleBindingHandler userShipModuleBindingHandler;
}
