/*
 * Declares Unity event-system handler interfaces for game reload, initialization and update
 * notifications carrying GameEventData, plus generic contracts for an instances array and a data
 * setter.
 */
using UnityEngine.EventSystems;
using LitJson;

public interface IGameReloadable : IEventSystemHandler {
  void OnGameReloaded(GameEventData eventData);
}

public interface IGameInitializable : IEventSystemHandler {
  void OnGameInitialized(GameEventData eventData);
}

public interface IGameUpdatable : IEventSystemHandler {
  void OnGameUpdated(GameEventData eventData);
}

public interface IDataCollection<T> {
  T[] instances { get; set; }
}

public interface IData<T> where T : DataInstanceObject {
  void SetDataObject(T obj);
}
