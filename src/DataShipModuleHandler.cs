/*
 * Serves ship module definitions, spawns them with a ShipModule component, and filters the loaded
 * collection by module type.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class DataShipModuleHandler : DataHandlerObject<DataShipModule, DataShipModules, ShipModule>
{
	public override string endPointCollection { get { return "shipmodules"; } }
	public override string endPointInstance { get { return "shipmodule"; } }

	/// <summary>
	/// Runs after Instantiate adds ShipModule and sets its data object. It assigns the shared data
	/// first, ahead of LoadAnchors.
	/// </summary>
	protected override void _PostInstantiateMono (ShipModule mono, Data data)
	{
		mono.data = data;
		mono.LoadAnchors ();
	}

    /// <summary>
    /// Gets the ship modules of a ship module type.
    /// </summary>
    /// <returns>The ship modules.</returns>
    /// <param name="shipModuleType">Ship module type.</param>
    public DataShipModule[] GetByShipModuleType(DataShipModuleType shipModuleType)
    {
        return GetByShipModuleType(shipModuleType.id);
    }

    /// <summary>
    /// Scans only the loaded collection, with no server request. It returns an empty array when
    /// nothing matches or nothing has been loaded.
    /// </summary>
    public DataShipModule[] GetByShipModuleType(int id)
    {
        List<DataShipModule> modules = new List<DataShipModule>();
        foreach (DataShipModule module in collection.instances)
        {
            if (module.shipModuleTypeId == id)
            {
                modules.Add(module);
            }
        }

        return modules.ToArray();
    }

}
