/*
 * Holds a ship module's cost, health, energy, steering and speed values and turns them into a form
 * for the backend. Only the module type id is sent; the nested shipModuleType and
 * shipModuleAnchors objects are not part of the form.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class DataShipModule : DataInstanceObject
{
    public int shipModuleTypeId;
    /// <summary>
    /// Both start non-null, so a new module has an empty type and a zero-length anchor array before
    /// any data is loaded.
    /// </summary>
    public DataShipModuleType shipModuleType = new DataShipModuleType();
    public DataShipModuleAnchor[] shipModuleAnchors = new DataShipModuleAnchor[0];

    public int cost;

    /// <summary>
    /// Range only limits Inspector sliders; values from JSON or code are not clamped.
    /// </summary>
    [Range(0, 100)]
    public float healthCapacity;
    /// <summary>
    /// Generation, consumption, steering and speed allow negative values on their sliders, while
    /// the capacities stop at zero.
    /// </summary>
    [Range(-100, 100)]
    public float healthGeneration;
    [Range(0, 100)]
    public float energyCapacity;
    [Range(-100, 100)]
    public float energyGeneration;
    [Range(-100, 100)]
    public float energyConsumption;
    /// <summary>
    /// Allowed values for energyConsumptionType; nothing in this class enforces them.
    /// </summary>
    public static string[] energyConsumptionTypes = new string[]{
        "use",
        "constant",
        "none",
        "trigger"
    };
    public string energyConsumptionType;

    [Range(-100, 100)]
    public float steering;
    [Range(-100, 100)]
    public float speed;

    public override WWWForm GetForm()
    {
        WWWForm form = new WWWForm();

        form.AddField("name", name);
        form.AddField("cost", cost);
        form.AddField("shipModuleTypeId", shipModuleTypeId);
        // Floats use the invariant culture so a decimal point is sent on any locale; ints and
        // strings go through AddField directly.
        form.AddField("healthCapacity", healthCapacity.ToString(CultureInfo.InvariantCulture));
        form.AddField("healthGeneration", healthGeneration.ToString(CultureInfo.InvariantCulture));
        form.AddField("energyCapacity", energyCapacity.ToString(CultureInfo.InvariantCulture));
        form.AddField("energyGeneration", energyGeneration.ToString(CultureInfo.InvariantCulture));
        form.AddField("energyConsumption", energyConsumption.ToString(CultureInfo.InvariantCulture));
        // Sent as stored; it is not checked against energyConsumptionTypes here.
        form.AddField("energyConsumptionType", energyConsumptionType);
        form.AddField("steering", steering.ToString(CultureInfo.InvariantCulture));
        form.AddField("speed", speed.ToString(CultureInfo.InvariantCulture));
        form.AddField("prefabInstanceId", prefabInstanceId);

        return form;
    }
}
