/*
 * Holds a sector's grid coordinates and the ids of the users who claimed and discovered it.
 * GetForm sends only the coordinates and those two ids, not the DataUser objects.
 */
using UnityEngine;

[System.Serializable]
public class DataSector : DataInstance
{
    public int x;
    public int y;
    public int currentClaimedUserId;
    public DataUser currentClaimedUser;
    public int dicoveredUserId;
    public DataUser discoveredUser;


    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("x", x);
        form.AddField("y", y);
        form.AddField("currentClaimedUserId", currentClaimedUserId);
        form.AddField("dicoveredUserId", dicoveredUserId);

        return form;
    }
}
