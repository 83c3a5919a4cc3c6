/*
 * Fetches the module types asynchronously, then replaces the panel's buttons with one per type;
 * clicking a button asks the loader to list that type's modules.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopShipModuleTypeList : MonoBehaviour {

    public RectTransform panel;

    public ShopShipModuleTypeLoader loader;
	public ShopShipModuleTypeButton buttonPrefab;

    public void Loaded(DataGame game) {
		game.data.shipModuleTypeHandler.Retrieve(delegate(DataShipModuleType[] shipModuleTypes, WWW www) {
		
			foreach (Transform child in panel.transform) { Destroy(child.gameObject); }
			
			bool first = true;
			foreach (DataShipModuleType shipModuleType in shipModuleTypes) {
				ShopShipModuleTypeButton button = Instantiate(buttonPrefab);
				button.name = shipModuleType.name;
				button.label.text = shipModuleType.name;
				button.transform.SetParent(panel.transform);
				button.shipModuleType = shipModuleType;
				button.button.onClick.AddListener(delegate {
					if (loader != null) loader.LoadShipModules(button.shipModuleType);
				});
				// Invoking the first button selects the first type at once; with no types, nothing
				// is selected.
				if (first) {
					button.button.onClick.Invoke();
					first = false;
				}
			}
		});
    }
}
