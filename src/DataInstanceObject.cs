using UnityEngine;

[System.Serializable]
public abstract class DataInstanceObject : DataInstance
{
    public string name;
    public GameObject prefab;

    /// <summary>
    /// The prefab's instance id, 0 without a prefab.
    /// </summary>
    public int prefabInstanceId { get { return prefab ? prefab.GetInstanceID() : 0; } }
}
