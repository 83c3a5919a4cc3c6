/*
 * Binds users and their collection to the users and user endpoints of the generic handler.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataUserHandler : DataHandler<DataUser, DataUsers>
{
    public override string endPointCollection { get { return "users"; } }
    public override string endPointInstance { get { return "user"; } }
}
