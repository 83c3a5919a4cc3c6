/*
 * Binds ship module types and their collection to the shipmoduletypes and shipmoduletype endpoints
 * of the generic handler.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataShipModuleTypeHandler : DataHandler<DataShipModuleType, DataShipModuleTypes>
{
    public override string endPointCollection { get { return "shipmoduletypes"; } }
    public override string endPointInstance { get { return "shipmoduletype"; } }
}
