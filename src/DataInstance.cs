using UnityEngine;

[System.Serializable]
public abstract class DataInstance
{
    /// <summary>
    /// Backend identifier; the handlers match records to scene objects and cache entries by this
    /// value.
    /// </summary>
    public int id;

    /// <summary>
    /// Gets the form for creating / updating the object based on the generic data instance object properties
    /// </summary>
    /// <returns>The form.</returns>
    public abstract WWWForm GetForm();
}
