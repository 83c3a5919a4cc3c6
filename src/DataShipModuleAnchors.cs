/*
 * Wraps the anchor list for JSON serialization. instances copies the list into an array on read,
 * and its setter builds a new list from the array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataShipModuleAnchors : IDataCollection<DataShipModuleAnchor>
{
    public List<DataShipModuleAnchor> shipModuleAnchors = new List<DataShipModuleAnchor>();

    #region IDataCollection implementation

    public DataShipModuleAnchor[] instances
    {
        get
        {
            return shipModuleAnchors.ToArray();
        }
        set
        {
            shipModuleAnchors = new List<DataShipModuleAnchor>(value);
        }
    }
    #endregion
}
