using UnityEngine;

[System.Serializable]
public class DataEntityType : DataInstanceObject
{

    public float minMatterGeneration;
    public float maxMatterGeneration;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        // Floats are formatted with the current culture, as in the other forms.
        form.AddField("name", name);
        form.AddField("minMatterGeneration", minMatterGeneration.ToString());
        form.AddField("maxMatterGeneration", maxMatterGeneration.ToString());
        form.AddField("prefabInstanceId", prefabInstanceId);

        return form;
    }
}
