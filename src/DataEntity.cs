/*
 * Describes one placed entity in a sector and turns its fields into a form for the server's create
 * and update requests.
 */
using System.Globalization;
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

        // Floats are sent in the invariant culture, with a point whatever the machine's locale.
        form.AddField("x", x.ToString(CultureInfo.InvariantCulture));
        form.AddField("y", y.ToString(CultureInfo.InvariantCulture));
        form.AddField("scale", scale.ToString(CultureInfo.InvariantCulture));
        form.AddField("matter", matter.ToString(CultureInfo.InvariantCulture));
        form.AddField("matterGeneration", matterGeneration.ToString(CultureInfo.InvariantCulture));
        // Integers go through the int overload. Only the fields added here reach the server;
        // sectorId and id are left out of the form.
        form.AddField("variant", variant);
        form.AddField("entityTypeId", entityTypeId);

        return form;
    }
}
