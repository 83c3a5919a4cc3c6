/*
 * Records one ship module a user bought. The price paid is formatted in the invariant culture so
 * it always uses a decimal point.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class DataUserShipModule : DataInstance
{
    public int userId;
    public int shipModuleId;

    public float paid;
    public string purchased;

    public int userShipId;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("userId", userId);
        form.AddField("shipModuleId", shipModuleId);
        form.AddField("paid", paid.ToString(CultureInfo.InvariantCulture));


        // purchased is sent only when it is set, so a null or empty value leaves the field out of
        // the form. userShipId is not sent.
        if (!string.IsNullOrEmpty(purchased))
            form.AddField("purchased", purchased);

        return form;
    }
}
