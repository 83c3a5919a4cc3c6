using UnityEngine;

[System.Serializable]
public class DataEntity : DataInstance
{
    public float x;
    public float y;
    public float scale;

    public int variant;
    public float matter;
    public float matterGeneration;

    public int entityTypeId;
    public int sectorId;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        // Floats are sent with the current culture's ToString, so the decimal separator depends on
        // the machine locale.
        form.AddField("x", x.ToString());
        form.AddField("y", y.ToString());
        form.AddField("scale", scale.ToString());
        form.AddField("matter", matter.ToString());
        form.AddField("matterGeneration", matterGeneration.ToString());
        // Int overload of AddField; sectorId is not sent in this form.
        form.AddField("variant", variant);
        form.AddField("entityTypeId", entityTypeId);

        return form;
    }
}
