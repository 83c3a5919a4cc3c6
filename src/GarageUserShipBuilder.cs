/*
 * Runs the garage scene. Loaded picks which of the player's ships to preview. LoadUserShip builds
 * that ship under userShipPreview with its colliders off and a drag handle on each anchor.
 * LoadShipModule does the same for one unused module and fills its stat texts. SetCore and Sell
 * send a request and call game.Reload(null) in its callback. Each preview container is expected to
 * hold at most one child, and the unload methods destroy a child only when exactly one is present,
 * so each load unloads first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GarageUserShipBuilder : MonoBehaviour {
    /// <summary>
    /// Orthographic size at zoom 0; SetZoom(1) gives 5 + 1 * 10 = 15.
    /// </summary>
    private const float ZOOM_INIT = 5.0f;
    /// <summary>
    /// Used both as the zoom multiplier in SetZoom and as the fixed z of shipCameraContainer in
    /// Update.
    /// </summary>
    private const float ZOOM_SCALE= 10.0f;
    /// <summary>
    /// PlayerPrefs key written by HangarInitiator.Garage; Loaded reads it and deletes it, so it
    /// selects a ship only once.
    /// </summary>
    public static readonly string GARAGE_LOAD_SHIP_ID_KEY = "GARAGE_LOAD_SHIP_ID_KEY";
    public DataGame game;
    [Space]
    public RectTransform shipLocator;
	public Transform shipCameraContainer;
	public Scrollbar shipZoom;
	[Space]
    public GameObject userShipPreview;
	public GameObject shipModulePreview;
	[Space]
    public ShipModuleAnchor from;
    public ShipModuleAnchor to;
    [Space]
    public GarageAnchorDragger isHullConnector;
    public GarageAnchorDragger isNotHullConnector;
    [Space]
    public DataUserShip loadedUserShip;
    public DataUserShip[] loadedUserShips = new DataUserShip[0];
    public UserShip userShip;
    public UserShipBuilder userShipBuilder;
    [Space]
    public DataUserShipModule loadedUserShipModule;
    public DataUserShipModule[] loadedUserShipModules = new DataUserShipModule[0];
    public ShipModule shipModule;
    [Space]
	public Text shipModuleName;
	public Text shipModuleSell;
	public Text shipModuleHealthCap;
	public Text shipModuleHealthGen;
	public Text shipModuleSteering;
	public Text shipModuleSpeed;
	public Text shipModuleEnergyCap;
	public Text shipModuleEnergyGen;
	public Text shipModuleEnergyCon;
	public Text shipModuleEnergyConType;

    void Start() {
		SetZoom(0);
    }

    void Update() {
        Vector3 screenOffset = Vector3.zero;
        Vector3[] corners = new Vector3[4];
        shipLocator.GetWorldCorners(corners);
        // Averaging the four world corners gives the centre of shipLocator's rectangle.
        for (int i = 0; i < 4; i++) { screenOffset += corners[i]; }
        screenOffset /= 4.0f;
        // The centre is passed as a screen point; only x and y of the result are kept, and z is
        // set to ZOOM_SCALE.
        Vector3 worldOffset = Camera.main.ScreenToWorldPoint(screenOffset);
        shipCameraContainer.position = new Vector3(worldOffset.x, worldOffset.y, ZOOM_SCALE);
    }

    public void SetZoom(float zoom) {
        // Start calls this with 0, so the view opens at size 5; a 0..1 scrollbar value maps to
        // sizes 5..15.
        Camera.main.orthographicSize = ZOOM_INIT + zoom*ZOOM_SCALE;
    }


    public void Loaded(DataGame game) {
        loadedUserShips = game.player.userShips;
		loadedUserShipModules = game.player.unusedUserShipModules;
                
        if (PlayerPrefs.HasKey(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY)) {
            int shipId = PlayerPrefs.GetInt(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY);
            // The key is deleted before the search, so a later call falls to the loadedUserShip
            // branch; an id that isn't found falls through to the first ship.
            PlayerPrefs.DeleteKey(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY);
            foreach (DataUserShip ship in game.player.userShips) {
                if (ship.id == shipId) {
                    LoadUserShip(ship);
                    return;
                }
            }
        } else if (loadedUserShip != null && loadedUserShip.id != 0) {
            foreach (DataUserShip ship in game.player.userShips) {
                if (ship.id == loadedUserShip.id) {
                    LoadUserShip(ship);
                    return;
                }
            }
        }

        // Fallback is the first ship; with no ships, the selection and the preview are cleared.
        if (game.player.userShips.Length > 0) {
            LoadUserShip(0);
        } else {
            loadedUserShip = null;
            UnloadUserShip();
        }

    }


    /// <summary>
    /// index must lie within loadedUserShips, which Loaded sets.
    /// </summary>
    public void LoadUserShip(int index) {
        LoadUserShip(loadedUserShips[index]);
    }

    public void LoadUserShip(DataUserShip userShip) {
        // Unloading first keeps userShipPreview at one child, which the next UnloadUserShip relies
        // on.
        UnloadUserShip();
        loadedUserShip = userShip;
        this.userShip = game.CreateUserShip(userShip);
        // userShipBuilder is kept for SetCore.
        this.userShipBuilder = this.userShip.LoadShipBuilder();
        this.userShip.transform.SetParent(userShipPreview.transform, false);
        this.userShip.BuildShip();

        Collider[] colliders = this.userShip.GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders) collider.enabled = false;
    
        ShipModuleAnchor[] anchors = this.userShip.GetComponentsInChildren<ShipModuleAnchor>();
        foreach (ShipModuleAnchor anchor in anchors) {
            // Hull anchors get a copy of isHullConnector and the others a copy of
            // isNotHullConnector; each copy keeps its local transform under its anchor and is told
            // which anchor it serves.
            GameObject g = Instantiate(anchor.anchor.isHull?isHullConnector.gameObject:isNotHullConnector.gameObject);
            g.transform.SetParent(anchor.transform, false);
            g.GetComponent<GarageAnchorDragger>().anchor = anchor;
        }
    }

    public void UnloadUserShip() {
        // Destroy takes effect at the end of the frame, so the child still counts until then.
        if (userShipPreview.transform.childCount == 1) {
            Destroy(userShipPreview.transform.GetChild(0).gameObject);
        }
        userShip = null;
        userShipBuilder = null;
    }


	/// <summary>
	/// Needs both a loaded ship (for userShipBuilder) and a loaded module (for
	/// shipModule.userShipModule).
	/// </summary>
	public void SetCore() {
		userShipBuilder.SetCoreBinding(shipModule.userShipModule, delegate() {
			game.Reload(null);
		});
	}
    public void Sell() {
        // Sends the player id and the user module id; the reload runs only after the reply.
        game.data.userShipModuleHandler.Sell(game.player.id, shipModule.userShipModule.id, delegate(WWW obj) {
			game.Reload(null);
        });
    }

    public void LoadShipModule(int index) {
        // An out-of-range index clears the preview instead of throwing; with 3 modules, index 3
        // unloads.
        if (loadedUserShipModules.Length > index) {
            LoadShipModule(loadedUserShipModules[index]);
        } else {
            UnloadShipModule();
        }
    }

    public void LoadShipModule(DataUserShipModule userShipModule) {
        UnloadShipModule();
        // Created at the origin and parented with worldPositionStays false, so it sits at the
        // preview's local origin.
        shipModule = game.data.shipModuleHandler.Instantiate(userShipModule.shipModuleId, Vector3.zero, new Quaternion());
        shipModule.userShipModule = userShipModule;
        shipModule.transform.SetParent(shipModulePreview.transform, false);

		shipModuleName.text = shipModule.shipModule.name;
		shipModuleHealthCap.text = shipModule.shipModule.healthCapacity.ToString();
		shipModuleHealthGen.text = shipModule.shipModule.healthGeneration.ToString();
		shipModuleSteering.text = shipModule.shipModule.steering.ToString();
		shipModuleSpeed.text = shipModule.shipModule.speed.ToString();
		shipModuleEnergyCap.text = shipModule.shipModule.energyCapacity.ToString();
		shipModuleEnergyGen.text = shipModule.shipModule.energyGeneration.ToString();
		shipModuleEnergyCon.text = shipModule.shipModule.energyConsumption.ToString();
		shipModuleEnergyConType.text = string.Format("type: {0}", shipModule.shipModule.energyConsumptionType.ToString());
		// The sell price is half of what was paid; paid 100 shows "Sell (50)".
		shipModuleSell.text = string.Format("Sell ({0})", userShipModule.paid / 2f);

        // Gives the module the same anchor drag handles as the ship gets in LoadUserShip.
        ShipModuleAnchor[] anchors = shipModule.GetComponentsInChildren<ShipModuleAnchor>();
        foreach (ShipModuleAnchor anchor in anchors) {
            GameObject g = Instantiate(anchor.anchor.isHull?isHullConnector.gameObject:isNotHullConnector.gameObject);
            g.transform.SetParent(anchor.transform, false);
            g.GetComponent<GarageAnchorDragger>().anchor = anchor;
        }
    }

    public void UnloadShipModule() {
        if (shipModulePreview.transform.childCount == 1) {
            Destroy(shipModulePreview.transform.GetChild(0).gameObject);
        }
		shipModule = null;
    }

    public void Goto(string name) {
        SceneManager.LoadScene(name);
    }
}
