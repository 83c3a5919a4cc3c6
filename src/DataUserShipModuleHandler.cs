using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataUserShipModuleHandler : DataHandler<DataUserShipModule, DataUserShipModules>
{
    public override string endPointCollection { get { return "usershipmodules"; } }
    public override string endPointInstance { get { return "usershipmodule"; } }

    /// <summary>
    /// Buys a new unused module for the user; the server refuses it when the user's matter is below
    /// the cost.
    /// </summary>
    public void Purchase(int userId, int shipModuleId, System.Action<WWW> done = null)
    {
        WWWForm form = new WWWForm();

        form.AddField("userId", userId);
        form.AddField("shipModuleId", shipModuleId);

        _Request(endPointInstance + "/purchase", form, done);
    }

    /// <summary>
    /// Sells the user's module for half of what was paid; its bindings go with it.
    /// </summary>
    public void Sell(int userId, int userShipModuleId, System.Action<WWW> done = null)
    {
        WWWForm form = new WWWForm();

        form.AddField("userId", userId);

        _Request(string.Format(endPointInstance + "/{0}/sell", userShipModuleId), form, done);
    }
}
