/*
 * Turns a user ship's data into a hierarchy of module objects joined at their anchors. BuildShip
 * clears the old parts, starts from the binding with no parent and walks the binding tree depth
 * first, placing each module so its anchor meets the anchor of the module it is bound to. It then
 * centres the parts, sizes one trigger box around them and registers a listener that tracks the
 * current sector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LitJson;

public class UserShip : MonoBehaviour {
  const float SCALE = 0.4f;
  public DataUserShip userShip;
  public DataUser user;
  public Data data;

  public SectorTransitionUnityEvent onSectorTransition = new SectorTransitionUnityEvent();
  /// <summary>
  /// Sectors whose triggers currently hold the ship, newest entry first.
  /// </summary>
  List<Sector> __sectorStack = new List<Sector>();

  public float shipRotation {
    get {
      Vector3 axis = Vector3.zero;
      float value = 0f;

      // The getter returns only the angle in degrees, without its axis, while the setter always
      // turns about world up.
      transform.rotation.ToAngleAxis(out value, out axis);

      return value;
    }
    set {
      transform.rotation = Quaternion.AngleAxis(value, Vector3.up);
    }
  }

  /// <summary>
  /// Gets the instance of user ship module by id.
  /// </summary>
  /// <returns>The user ship module.</returns>
  /// <param name="id">Identifier.</param>
  public DataUserShipModule GetDataUserShipModule(int id) {
    foreach (DataUserShipModule instance in userShip.userShipModules) {
      // First match wins; null when no module has the id.
      if (instance.id == id) {
        return instance;
      }
    }
    return null;
  }

  public UserShipBuilder LoadShipBuilder() {
    UserShipBuilder userShipBuilder = gameObject.GetComponent<UserShipBuilder>();
    // Only a newly added builder gets data and userShip assigned; an existing one is returned as
    // is.
    if (userShipBuilder == null) {
      userShipBuilder = gameObject.AddComponent<UserShipBuilder>();
      userShipBuilder.data = data;
      userShipBuilder.userShip = this;
    }
    return userShipBuilder;
  }

  public void UnloadShipBuilder() {
    Destroy(GetComponent<UserShipBuilder>());
  }

  public void BuildShip() {
    Debug.Log(string.Format("Building user ship {0}#{1}...", userShip.name, userShip.id));

    Debug.Log("Clearing parts...");
    // Destroy takes effect at the end of the frame, so the old parts still exist during this
    // build; lookups below go through the shipModules list, not the transform's children.
    foreach (Transform child in transform) {
      Destroy(child.gameObject);
    }

    List<DataUserShipModule> moduleCollection = new List<DataUserShipModule>(userShip.userShipModules);
    List<DataUserShipModuleBinding> bindingCollection = new List<DataUserShipModuleBinding>(userShip.userShipModuleBindings);

    DataUserShipModuleBinding core = bindingCollection.Find(delegate(DataUserShipModuleBinding obj) {
      return obj.parentBindingId == 0;
    });

    // The old parts are already scheduled for destruction, so returning here leaves the ship
    // empty.
    if (core == null) {
      Debug.Log("The ship has no core...");
      return;
    }

    Debug.Log("Go through bindings and user modules...");
    List<ShipModule> shipModules = new List<ShipModule>();
    __ConstructFromBindings(core, bindingCollection, moduleCollection, shipModules);

    Debug.Log("Done binding...");
    Debug.Log("Calculating bounding box...");
    // A zero-size box at the ship's position keeps that point inside the bounds: colliders
    // spanning x 2 to 6 with the ship at 0 give bounds 0 to 6, centre 3.
    Bounds bound = new Bounds(transform.position, Vector3.zero);
    foreach (ShipModule module in shipModules) {
      foreach (Collider col in module.GetComponentsInChildren<Collider>()) {
        bound.Encapsulate(col.bounds);
      }
    }

    Vector3 offset = bound.center - transform.position;

    Debug.Log("Centering bounding box...");
    foreach (ShipModule module in shipModules) {
      // Continuing that example, each module moves by -3, so the measured box becomes centred on
      // the ship.
      module.transform.position -= offset;
    }

    // set the collider to the whole ship; a rebuild reuses the first build's collider and rigidbody
    BoxCollider shipCollider = gameObject.GetComponent<BoxCollider>();
    if (shipCollider == null) {
      shipCollider = gameObject.AddComponent<BoxCollider>();
    }
    shipCollider.center = Vector3.zero;
    shipCollider.size = bound.size;
    shipCollider.isTrigger = true;

    // add rigidbody so that collision events work
    Rigidbody rigid = gameObject.GetComponent<Rigidbody>();
    if (rigid == null) {
      rigid = gameObject.AddComponent<Rigidbody>();
    }
    rigid.isKinematic = true;
    rigid.useGravity = false;

    // add listeners, in place of those of an earlier build
    onSectorTransition.RemoveAllListeners();
    // Entering puts the sector at the front, leaving removes it, and the front becomes current;
    // entering A, then B, then leaving B makes A current again. An empty stack leaves the current
    // sector unchanged, and nothing happens without a WorldSectorManager.
    onSectorTransition.AddListener(delegate(Sector sector, bool enter) {
      WorldSectorManager wsm = FindObjectOfType<WorldSectorManager>();
      if (wsm != null) {
        if (enter) {
          if (!__sectorStack.Contains(sector)) {
            __sectorStack.Insert(0, sector);
          }
        }
        else {
          if (__sectorStack.Contains(sector)) {
            __sectorStack.Remove(sector);
          }
        }
        if (__sectorStack.Count > 0) {
          wsm.currentSector = __sectorStack[0];
        }
      }
    });

    Debug.Log(string.Format("Done building {0}#{1}...", userShip.name, userShip.id));
  }

  public void RebuildShip() {
    // The callback ignores its arguments and swaps in the entry of user.userShips with the same id
    // before building again.
    FindObjectOfType<Game>().Reload(delegate(DataUser arg1, WWW arg2) {
      List<DataUserShip> userShips = new List<DataUserShip>(user.userShips);
      userShip = userShips.Find(delegate(DataUserShip obj) {
        return obj.id == userShip.id;
      });
      BuildShip();
    });
  }

  /// <summary>
  /// Pre-order recursion: each module is added to shipModules before its child bindings run, so
  /// children can find their parent module by id.
  /// </summary>
  void __ConstructFromBindings(DataUserShipModuleBinding currentBinding, List<DataUserShipModuleBinding> bindingCollection, List<DataUserShipModule> moduleCollection, List<ShipModule> shipModules) {
    Debug.Log(string.Format("Going through child bindings of binding #{0}", currentBinding.id));

    DataUserShipModule toModule = moduleCollection.Find(delegate(DataUserShipModule sm) {
      return sm.id == currentBinding.userShipModuleToId;
    });

    ShipModule shipModule = data.shipModuleHandler.Instantiate(toModule.shipModuleId);
    shipModule.userShipModule = toModule;
    shipModule.name = string.Format("{0}#{1}", shipModule.name, toModule.id);
    shipModule.transform.SetParent(transform, false);

    // A binding with no from-module is the core: it sits at the ship origin with no local
    // rotation.
    if (currentBinding.userShipModuleFromId != 0) {
      Debug.Log(string.Format("Looking through shipmodules for user ship module #{0}...", currentBinding.userShipModuleFromId));
      ShipModule fromShipModuleBoundTo = shipModules.Find(delegate(ShipModule obj) {
        return obj.userShipModule.id == currentBinding.userShipModuleFromId;
      });

      if (fromShipModuleBoundTo != null) {
        Debug.Log(string.Format("Looking from anchor from ship module #{0}...", currentBinding.shipModuleAnchorFromId));
        Debug.Log(string.Format("Looking to anchor from ship module #{0}...", currentBinding.shipModuleAnchorToId));
        List<ShipModuleAnchor> fromAnchorCollection = new List<ShipModuleAnchor>(fromShipModuleBoundTo.GetComponentsInChildren<ShipModuleAnchor>());
        List<ShipModuleAnchor> toAnchorCollection = new List<ShipModuleAnchor>(shipModule.GetComponentsInChildren<ShipModuleAnchor>());

        ShipModuleAnchor fromAnchor = fromAnchorCollection.Find(delegate(ShipModuleAnchor obj) {
          return obj.anchor.id == currentBinding.shipModuleAnchorFromId;
        });

        ShipModuleAnchor toAnchor = toAnchorCollection.Find(delegate(ShipModuleAnchor obj) {
          return obj.anchor.id == currentBinding.shipModuleAnchorToId;
        });

        if (fromAnchor != null && toAnchor != null) {
          // Copy the from-anchor's world rotation, turn half a circle so the module faces back at
          // it, then undo the to-anchor's local rotation; with the from-anchor facing +X and an
          // unrotated to-anchor, the to-anchor ends up facing -X, opposite it.
          shipModule.transform.eulerAngles = fromAnchor.transform.eulerAngles;
          shipModule.transform.Rotate(new Vector3(0f, 180f, 0f));
          shipModule.transform.rotation *= Quaternion.Inverse(toAnchor.transform.localRotation);

          // Measured after rotating, since the to-anchor's world position depends on the rotation;
          // this moves the module so both anchors coincide.
          Vector3 offset = fromAnchor.transform.position - toAnchor.transform.position;
          shipModule.transform.position += offset;

          // add data
          fromAnchor.binding = currentBinding;
          toAnchor.binding = currentBinding;
        }
        else {
          Debug.LogWarning(string.Format("Anchor from #{0} or anchor to #{1} was not found...", currentBinding.shipModuleAnchorFromId, currentBinding.shipModuleAnchorToId));
        }
      }
      else {
        Debug.LogWarning(string.Format("User ship module #{0} was not found...", currentBinding.userShipModuleFromId));
      }
    }
    else {
      shipModule.transform.localEulerAngles = Vector3.zero;
      shipModule.transform.localPosition = Vector3.zero;
    }

    // Added even when alignment failed above, so its children are still built relative to it.
    shipModules.Add(shipModule);

    List<DataUserShipModuleBinding> childBindings = bindingCollection.FindAll(delegate(DataUserShipModuleBinding obj) {
      return obj.parentBindingId == currentBinding.id;
    });

    foreach (DataUserShipModuleBinding childBinding in childBindings) {
      __ConstructFromBindings(childBinding, bindingCollection, moduleCollection, shipModules);
    }
  }

  public void OnDrawGizmos() {
    Gizmos.color = Color.green;
    Gizmos.DrawLine(transform.position, transform.position + transform.forward.normalized * 0.8f);
    Gizmos.DrawSphere(transform.position, SCALE);
  }
}
