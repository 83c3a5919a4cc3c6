/*
 * Describes an entity type with a matter-generation range, and builds the form that sends its
 * name, that range and its prefab reference to the backend.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class DataEntityType : DataInstanceObject
{

    /// <summary>
    /// Nothing here checks this against maxMatterGeneration; the form sends both values as they
    /// are.
    /// </summary>
    public float minMatterGeneration;
    public float maxMatterGeneration;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        // Floats are formatted in the invariant culture, as in the other forms.
        form.AddField("name", name);
        form.AddField("minMatterGeneration", minMatterGeneration.ToString(CultureInfo.InvariantCulture));
        form.AddField("maxMatterGeneration", maxMatterGeneration.ToString(CultureInfo.InvariantCulture));
        form.AddField("prefabInstanceId", prefabInstanceId);

        return form;
    }
}
