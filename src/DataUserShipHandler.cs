/*
 * Binds user ships and their collection to the userships and usership endpoints of the generic
 * handler.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataUserShipHandler : DataHandler<DataUserShip, DataUserShips>
{
    public override string endPointCollection { get { return "userships"; } }
    public override string endPointInstance { get { return "usership"; } }
}
