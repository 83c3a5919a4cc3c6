/*
 * Shows the shop's modules. LoadShipModules lists one type's modules and sizes the scrollbar.
 * LoadShipModule fills the name, stats and price texts and previews the module. Purchase buys the
 * selected module and reloads. Loaded must run first, since it sets game, which the other methods
 * use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopShipModuleTypeLoader : MonoBehaviour {

    public DataShipModule loadedShipModule;
    public DataShipModule[] loadedShipModules = new DataShipModule[0];
    public DataGame game;
    public UIScrollbar scrollBar;
	[Space]
	public GameObject shipModulePreview;
	public Text shipModuleName;
	public Text shipModuleCost;
	public Text shipModuleHealthCap;
	public Text shipModuleHealthGen;
	public Text shipModuleEnergyCap;
	public Text shipModuleEnergyGen;
	public Button buyButton;

    public void Loaded(DataGame game) {
        this.game = game;
        // Id 0 counts as no selection; otherwise the stored module is shown again after a reload.
        if (loadedShipModule != null && loadedShipModule.id != 0) {
            LoadShipModule(loadedShipModule);
        } 
    }

    public void LoadShipModules (DataShipModuleType shipModuleType) {
        loadedShipModules = game.data.shipModuleHandler.GetByShipModuleType(shipModuleType);
        scrollBar.Size(loadedShipModules.Length);
	}
    
    public void LoadShipModule(int index) {
        // An out-of-range index clears the selection and the preview.
        if (loadedShipModules.Length > index) {
            LoadShipModule(loadedShipModules[index]);
        } else {
            loadedShipModule = null;
            UnloadShipModule();
        }
    }

    public void LoadShipModule(DataShipModule shipModule) {
        UnloadShipModule();
        loadedShipModule = shipModule;

		// A module named Laser with 2 in stock shows "Laser (2 owned)".
		shipModuleName.text = string.Format("{0} ({1} owned)", shipModule.name, game.player.GetStockShipModule(shipModule));
		shipModuleHealthCap.text = shipModule.healthCapacity.ToString();
		shipModuleHealthGen.text = shipModule.healthGeneration.ToString();
		shipModuleEnergyCap.text = shipModule.energyCapacity.ToString();
		shipModuleEnergyGen.text = shipModule.energyGeneration.ToString();

		// CanPurchase reads loadedShipModule, set above. At cost 40, matter 50 shows "Buy (40)"
		// with the button enabled, and matter 30 shows "Costs 40" with it disabled.
		shipModuleCost.text = CanPurchase() ? string.Format("Buy ({0})", shipModule.cost) : "Costs " + shipModule.cost;
		buyButton.interactable = CanPurchase();

        ShipModule e = game.data.shipModuleHandler.Instantiate(shipModule.id, Vector3.zero, new Quaternion());
        e.transform.SetParent(shipModulePreview.transform, false);
    }

	/// <summary>
	/// No selection gives false; matter equal to the cost is enough.
	/// </summary>
	public bool CanPurchase() { if(loadedShipModule != null) { return game.player.matter >= loadedShipModule.cost; } return false; }
    public void Purchase() {
        // The reload waits for the purchase, so that it shows the new matter and owned count.
        game.data.userShipModuleHandler.Purchase(game.player.id, loadedShipModule.id, delegate(WWW www) {
            game.Reload(null);
        });
    }

    /// <summary>
    /// Clears every preview: on a reload the selected module and the first type's first module are
    /// both shown in one frame, before the deferred destroys.
    /// </summary>
    public void UnloadShipModule() {
        foreach (Transform child in shipModulePreview.transform) {
            Destroy(child.gameObject);
        }
    }

    void Update() {
        shipModulePreview.transform.Rotate(shipModulePreview.transform.up, 5.0f*Time.deltaTime);
    }
}
