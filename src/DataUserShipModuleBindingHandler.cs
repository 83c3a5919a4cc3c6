using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataUserShipModuleBindingHandler : DataHandler<DataUserShipModuleBinding, DataUserShipModuleBindings>
{
    /// <summary>
    /// Deleting a binding also deletes the bindings under it.
    /// </summary>
    public override string endPointCollection { get { return "usershipmodulebindings"; } }
    public override string endPointInstance { get { return "usershipmodulebinding"; } }
}
