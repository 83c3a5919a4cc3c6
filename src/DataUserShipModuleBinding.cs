using UnityEngine;

[System.Serializable]
public class DataUserShipModuleBinding : DataInstance
{
    public int userShipId;
    /// <summary>
    /// The module on the ship and its anchor; 0 for the core binding.
    /// </summary>
    public int userShipModuleFromId;
    public int userShipModuleToId;
    public int shipModuleAnchorFromId;
    public int shipModuleAnchorToId;

    /// <summary>
    /// Set by the server: the binding whose to-module is this one's from-module, 0 for the core.
    /// </summary>
    public int parentBindingId;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("userShipId", userShipId);
        form.AddField("userShipModuleFromId", userShipModuleFromId);
        form.AddField("userShipModuleToId", userShipModuleToId);
        form.AddField("shipModuleAnchorFromId", shipModuleAnchorFromId);
        form.AddField("shipModuleAnchorToId", shipModuleAnchorToId);

        return form;
    }
}
