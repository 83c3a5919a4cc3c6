/*
 * Wraps the sector list for JSON. instances returns an array copy, and its setter replaces the
 * list with a copy of the array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataSectors : IDataCollection<DataSector>
{

    public List<DataSector> sectors = new List<DataSector>();

    #region IDataCollection implementation

    public DataSector[] instances
    {
        get
        {
            return sectors.ToArray();
        }
        set
        {
            sectors = new List<DataSector>(value);
        }
    }

    #endregion
}
