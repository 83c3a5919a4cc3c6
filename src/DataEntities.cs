/*
 * Keeps the entity list for JSON and exposes it as an array through instances. The getter and
 * setter both copy, so callers never share the backing list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataEntities : IDataCollection<DataEntity>
{

    public List<DataEntity> entities = new List<DataEntity>();

    #region IDataCollection implementation

    public DataEntity[] instances
    {
        get
        {
            return entities.ToArray();
        }
        set
        {
            this.entities = new List<DataEntity>(value);
        }
    }

    #endregion
}
