/*
 * Wraps the entity type list for JSON. instances hands out an array copy, and its setter rebuilds
 * the list from the array it is given.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataEntityTypes : IDataCollection<DataEntityType>
{

    public List<DataEntityType> entityTypes = new List<DataEntityType>();

    #region IDataCollection implementation

    public DataEntityType[] instances
    {
        get
        {
            return entityTypes.ToArray();
        }
        set
        {
            entityTypes = new List<DataEntityType>(value);
        }
    }

    #endregion
}
