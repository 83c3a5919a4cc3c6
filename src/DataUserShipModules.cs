/*
 * Keeps user ship modules in a list and exposes them to handlers as an array through instances.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataUserShipModules : IDataCollection<DataUserShipModule>
{
    public List<DataUserShipModule> userShipModules = new List<DataUserShipModule>();

    #region IDataCollection implementation

    public DataUserShipModule[] instances
    {
        get
        {
            // Returns a copy; set instances to replace the list.
            return userShipModules.ToArray();
        }
        set
        {
            // Copies the array into a new list, so later edits to that array don't reach it.
            userShipModules = new List<DataUserShipModule>(value);
        }
    }

    #endregion
}
