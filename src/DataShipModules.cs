/*
 * Wraps the ship module list for JSON. instances returns an array copy of the list, and its setter
 * replaces the list with a copy.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataShipModules : IDataCollection<DataShipModule>
{
    public List<DataShipModule> shipModules = new List<DataShipModule>();

    #region IDataCollection implementation

    public DataShipModule[] instances
    {
        get
        {
            return shipModules.ToArray();
        }
        set
        {
            shipModules = new List<DataShipModule>(value);
        }
    }

    #endregion
}
