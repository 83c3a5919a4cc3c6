/*
 * Creates and deletes the ship's module bindings through data.userShipModuleBindingHandler, whose
 * completion callbacks run the caller's optional done action. UserShip.LoadShipBuilder adds this
 * component and sets data and userShip, which every method here reads.
 */
using System;
using UnityEngine;
using LitJson;

public class UserShipBuilder : MonoBehaviour {
  public Data data;
  public UserShip userShip;

  /// <summary>
  /// A core binding has only a to-module; from ids and parent stay default.
  /// </summary>
  public void SetCoreBinding(DataUserShipModule toModule, Action done = null) {
    DataUserShipModuleBinding addBinding = new DataUserShipModuleBinding();
    addBinding.userShipId = userShip.userShip.id;
    addBinding.userShipModuleToId = toModule.id;

    // The callback runs after the server answers; done is optional.
    data.userShipModuleBindingHandler.Add(addBinding, delegate(DataUserShipModuleBinding arg1, WWW arg2) {
      if (done != null) {
        done();
      }
    });
  }

  /// <summary>
  /// The binding joins toModule at toAnchor onto fromModule at fromAnchor; when building, UserShip
  /// matches these anchor ids against ShipModuleAnchor.anchor.id to place the module.
  /// </summary>
  public void AddUserShipModuleBinding(DataUserShipModule fromModule, DataUserShipModule toModule, DataShipModuleAnchor fromAnchor, DataShipModuleAnchor toAnchor, Action done = null) {
    DataUserShipModuleBinding addBinding = new DataUserShipModuleBinding();
    addBinding.userShipId = userShip.userShip.id;
    addBinding.userShipModuleFromId = fromModule.id;
    addBinding.userShipModuleToId = toModule.id;
    addBinding.shipModuleAnchorFromId = fromAnchor.id;
    addBinding.shipModuleAnchorToId = toAnchor.id;

    data.userShipModuleBindingHandler.Add(addBinding, delegate(DataUserShipModuleBinding arg1, WWW arg2) {
      if (done != null) {
        done();
      }
    });
  }

  public void RemoveUserShipModuleBinding(DataUserShipModuleBinding userShipModuleBinding, Action done = null) {
    // Done runs only from the handler's callback, never right away.
    data.userShipModuleBindingHandler.Delete(userShipModuleBinding, delegate(DataUserShipModuleBinding arg1, WWW arg2) {
      if (done != null) {
        done();
      }
    });
  }
}
