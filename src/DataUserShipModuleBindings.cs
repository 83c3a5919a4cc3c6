/*
 * Holds ship module bindings in a list, exposed to the data handler as an array through instances.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataUserShipModuleBindings : IDataCollection<DataUserShipModuleBinding>
{
    public List<DataUserShipModuleBinding> userShipModuleBindings = new List<DataUserShipModuleBinding>();

    #region IDataCollection implementation

    public DataUserShipModuleBinding[] instances
    {
        get
        {
            // Returns a copy; set instances to replace the list.
            return userShipModuleBindings.ToArray();
        }
        set
        {
            // The array is copied into a new list; a null value throws.
            userShipModuleBindings = new List<DataUserShipModuleBinding>(value);
        }
    }

    #endregion
}
