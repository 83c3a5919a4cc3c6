/*
 * Binds ship module anchors and their collection to the shipmoduleanchors and shipmoduleanchor
 * endpoints of the generic handler.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataShipModuleAnchorHandler : DataHandler<DataShipModuleAnchor, DataShipModuleAnchors>
{
    public override string endPointCollection { get { return "shipmoduleanchors"; } }
    public override string endPointInstance { get { return "shipmoduleanchor"; } }
}
