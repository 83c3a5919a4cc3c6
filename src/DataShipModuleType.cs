/*
 * A ship module type record whose form posts its name and prefab instance id.
 */
using UnityEngine;

[System.Serializable]
public class DataShipModuleType : DataInstanceObject
{
    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("name", name);
        form.AddField("prefabInstanceId", prefabInstanceId);

        return form;
    }
}
