/*
 * A user record holding matter, ships and unused modules; it counts owned copies of a module and
 * posts only its name.
 */
using UnityEngine;

[System.Serializable]
public class DataUser : DataInstance
{
    public string name;
    public float matter;
    public DataUserShip[] userShips = new DataUserShip[0];
    public DataUserShipModule[] unusedUserShipModules = new DataUserShipModule[0];

    /// <summary>
    /// How many of this ship module the user owns, in ships or unused.
    /// </summary>
    public int GetStockShipModule(DataShipModule shipModule)
    {
        // Each copy whose shipModuleId equals the module's id counts once, so two copies on ships
        // and one unused give 3.
        int stock = 0;
        foreach (DataUserShip userShip in userShips)
        {
            foreach (DataUserShipModule module in userShip.userShipModules)
            {
                if (module.shipModuleId == shipModule.id) stock++;
            }
        }
        foreach (DataUserShipModule module in unusedUserShipModules)
        {
            if (module.shipModuleId == shipModule.id) stock++;
        }

        return stock;
    }

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("name", name);

        return form;
    }
}
