/*
 * A sector that also carries its entities, which stay an empty array unless the server's JSON
 * fills them.
 */
using System;

[Serializable]
public class DataSectorEntities : DataSector
{
    public DataEntity[] entities = new DataEntity[0];
}
