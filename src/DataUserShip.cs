using UnityEngine;

[System.Serializable]
public class DataUserShip : DataInstance
{
    public string name;
    public int userId;

    /// <summary>
    /// Where the ship is: x and y are fractions of its sector.
    /// </summary>
    public int sectorId;
    public float x;
    public float y;
    public float rotation;

    /// <summary>
    /// Set by the server once the ship has a core; the stats are the sums of its modules'.
    /// </summary>
    public bool playable;
    public float health;
    public float healthCapacity;
    public float healthGeneration;
    public float steering;
    public float speed;
    public float energy;
    public float energyCapacity;
    public float energyGeneration;

    public DataUserShipModule[] userShipModules = new DataUserShipModule[0];
    public DataUserShipModuleBinding[] userShipModuleBindings = new DataUserShipModuleBinding[0];

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("userId", userId);
        form.AddField("name", name);

        return form;
    }
}
