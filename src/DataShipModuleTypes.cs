/*
 * Wraps the ship module type list for JSON. Reading instances copies the list into a new array,
 * and assigning it rebuilds the list from the array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataShipModuleTypes : IDataCollection<DataShipModuleType>
{
    public List<DataShipModuleType> shipModuleTypes = new List<DataShipModuleType>();

    #region IDataCollection implementation

    public DataShipModuleType[] instances
    {
        get
        {
            return shipModuleTypes.ToArray();
        }
        set
        {
            shipModuleTypes = new List<DataShipModuleType>(value);
        }
    }

    #endregion
}
