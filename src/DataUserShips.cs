/*
 * Wraps the user ship list for JSON. instances copies it out as an array, and its setter rebuilds
 * the list from a given array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataUserShips : IDataCollection<DataUserShip>
{
    public List<DataUserShip> userShips = new List<DataUserShip>();

    #region IDataCollection implementation

    public DataUserShip[] instances
    {
        get
        {
            return userShips.ToArray();
        }
        set
        {
            userShips = new List<DataUserShip>(value);
        }
    }

    #endregion
}
