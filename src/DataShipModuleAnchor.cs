/*
 * One anchor point on a ship module. GetForm sends the Anchor as a JSON string and isHull as 1 or
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class DataShipModuleAnchor : DataInstance
{
    public int shipModuleId;
    public Anchor transformData = new Anchor();
    public bool isHull = false;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("shipModuleId", shipModuleId);
        form.AddField("transformData", JsonUtility.ToJson(transformData));
        form.AddField("isHull", isHull ? 1 : 0);

        return form;
    }
}
