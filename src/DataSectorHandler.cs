/*
 * Talks to the sectors endpoints and adds lookups by grid coordinate or by id. Each lookup
 * requests a sector path and parses the response text into a sector inside the callback.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataSectorHandler : DataHandler<DataSector, DataSectors>
{
    public override string endPointCollection { get { return "sectors"; } }
    public override string endPointInstance { get { return "sector"; } }

    /// <summary>
    /// The two coordinate overloads differ only in their callback type. A lambda passed to them
    /// needs explicit parameter types, and a call with no callback or a null one matches both.
    /// </summary>
    public void RetrieveFromCoordinate(int x, int y, System.Action<DataSector, WWW> done = null)
    {
        _Request(string.Format("sector/{0}/{1}", x.ToString(), y.ToString()), (WWW www) =>
        {

            DataSector sector = JsonUtility.FromJson<DataSector>(www.text);

            if (done != null)
            {
                done(sector, www);
            }
        });
    }

    public void RetrieveFromCoordinate(int x, int y, System.Action<DataSectorEntities, WWW> done = null)
    {
        _Request(string.Format("sector/{0}/{1}", x.ToString(), y.ToString()), (WWW www) =>
        {

            // Same path as the overload above, but parsed as DataSectorEntities so the entities
            // array is read too.
            DataSectorEntities sector = JsonUtility.FromJson<DataSectorEntities>(www.text);

            if (done != null)
            {
                done(sector, www);
            }
        });
    }


    /// <summary>
    /// The path is sector/{id}; for example, id 12 requests sector/12.
    /// </summary>
    public void RetrieveById(int id, System.Action<DataSectorEntities, WWW> done = null)
    {
        _Request(string.Format("sector/{0}", id.ToString()), (WWW www) =>
        {

            DataSectorEntities sector = JsonUtility.FromJson<DataSectorEntities>(www.text);

            if (done != null)
            {
                done(sector, www);
            }
        });
    }
}
