/*
 * Runs the hangar scene. Loaded selects a ship, either the previous one by id or else the first.
 * LoadUserShip previews that ship and fills the stat texts and action buttons. Edit, Add and
 * Delete send requests and call game.Reload(null) in the reply. Play and Garage store the selected
 * id in PlayerPrefs under the key the target scene reads, then switch scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HangarInitiator : MonoBehaviour {

    public DataGame game;
    public GameObject userShipPreview;
    public DataUserShip loadedUserShip;
    public DataUserShip[] loadedUserShips = new DataUserShip[0];
    public GameObject playAction;
    public GameObject[] otherActions;
    public GameObject addDialog;
    public GameObject editDialog;
    public InputField editName;
    public GameObject deleteDialog;
    [Space]
    public Text userShipHealth;
    public Text userShipHealthCap;
    public Text userShipHealthGen;
    public Text userShipSteering;
    public Text userShipSpeed;
    public Text userShipEnergy;
    public Text userShipEnergyCap;
    public Text userShipEnergyGen;

    public void Loaded(DataGame game) {
        loadedUserShips = game.player.userShips;
        // Matches by id, so the selection survives new player data; Add stores only the new ship's
        // id here so that the new ship is picked after the reload.
        if (loadedUserShip != null && loadedUserShip.id != 0) {
            foreach (DataUserShip ship in game.player.userShips) {
                if (ship.id == loadedUserShip.id) {
                    LoadUserShip(ship);
                    return;
                }
            }
        }

        if (game.player.userShips.Length > 0) {
            LoadUserShip(0);
        } else {
            loadedUserShip = null;
            UnloadUserShip();
        }

    }


    public void LoadUserShip(int index) {
        // An out-of-range index does nothing and leaves the current preview.
        if (loadedUserShips.Length>index) LoadUserShip(loadedUserShips[index]);
    }

    public void LoadUserShip(DataUserShip userShip) {
        UnloadUserShip();
        loadedUserShip = userShip;

        // The ship is built through the scene's Game component rather than the game field.
        UserShip e = FindObjectOfType<Game>().game.CreateUserShip(userShip);
        e.transform.SetParent(userShipPreview.transform, false);
        e.BuildShip();

        // Play appears only for playable ships; the other actions are shown for any loaded ship.
        playAction.SetActive(loadedUserShip.playable);
		userShipHealth.text = loadedUserShip.health.ToString();
		userShipHealthCap.text = loadedUserShip.healthCapacity.ToString();
		userShipHealthGen.text = loadedUserShip.healthGeneration.ToString();
		userShipSteering.text = loadedUserShip.steering.ToString();
		userShipSpeed.text = loadedUserShip.speed.ToString();
		userShipEnergyCap.text = loadedUserShip.energyCapacity.ToString();
		userShipEnergyGen.text = loadedUserShip.energyGeneration.ToString();
		userShipEnergy.text = loadedUserShip.energy.ToString();
		
		foreach (GameObject action in otherActions) { action.SetActive(true); }
    }

    public void UnloadUserShip() {
        if (userShipPreview.transform.childCount == 1) {
            Destroy(userShipPreview.transform.GetChild(0).gameObject);
        }
		// With no ship loaded, every action is hidden; the handlers below all read loadedUserShip.
		playAction.SetActive(false);
		foreach (GameObject action in otherActions) { action.SetActive(false); }
    }

    public void Play() {
        // WorldSectorManager.InitializeUserShip reads this key and deletes it.
        PlayerPrefs.SetInt(WorldSectorManager.LOAD_SHIP_ID_KEY, loadedUserShip.id);
        SceneManager.LoadScene ("world");
    }


    public void EditDialog() {
        editDialog.SetActive(true);
        editName.text = loadedUserShip.name;
    }


    public void AddDialog() {
        addDialog.SetActive(true);
    }


    public void DeleteDialog() {
        deleteDialog.SetActive(true);
    }


    public void Edit(string name) {
        // The name is changed locally before the request is sent.
        loadedUserShip.name = name;
        game.data.userShipHandler.Edit(loadedUserShip, delegate(DataUserShip arg1, WWW arg2) {
            game.Reload(null);
        });
    }


    public void Add(string name) {
        DataUserShip userShip = new DataUserShip();
        userShip.userId = game.player.id;
        userShip.name = name;
        game.data.userShipHandler.Add(userShip, delegate(DataUserShip arg1, WWW arg2) {
            // Only the id is set; Loaded then finds the ship with that id among the reloaded
            // ships.
            if (loadedUserShip == null) loadedUserShip = new DataUserShip();
            loadedUserShip.id = arg1.id;
            game.Reload(null);
        });
    }


    public void Garage() {
        PlayerPrefs.SetInt(GarageUserShipBuilder.GARAGE_LOAD_SHIP_ID_KEY, loadedUserShip.id);
        SceneManager.LoadScene ("garage"); 
    }


    public void Delete() {
        game.data.userShipHandler.Delete(loadedUserShip, delegate(DataUserShip arg1, WWW arg2) {
            game.Reload(null);
        });
    }

    void Update() {
        // Spins the preview at 5 degrees per second.
        userShipPreview.transform.Rotate(userShipPreview.transform.up, 5.0f*Time.deltaTime);
    }
}
