using UnityEngine;

[System.Serializable]
public abstract class DataHandlerObject<T, U, V>
    : DataHandler<T, U>
    where T : DataInstanceObject
    where U : IDataCollection<T>
    where V : MonoBehaviour, IData<T>
{

    /// <summary>
    /// Cached copy of the backend records; Load replaces its whole instances array and Get and
    /// GetPrefab search it linearly.
    /// </summary>
    public U collection;
    public Data data;

    /// <summary>
    /// Hook run after SetDataObject, with this handler's data reference, so subclasses can wire
    /// extra state onto the new component.
    /// </summary>
    protected virtual void _PostInstantiateMono(V mono, Data data) { }

    /// <summary>
    /// Gets the prefab from a specified id.
    /// </summary>
    /// <returns>GameObject if instance is found and has a prefab. Null otherwise.</returns>
    /// <param name="id">Identifier.</param>
    public GameObject GetPrefab(int id)
    {
        // Returns the prefab of the first matching id; a match with no prefab also gives null.
        foreach (T instance in collection.instances)
        {
            if (instance.id == id)
            {
                return instance.prefab;
            }
        }

        return null;
    }

    /// <summary>
    /// Instantiate a new Instance in the scene.
    /// Will return null if no instance is found.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    public V Instantiate(int id, Vector3 position = new Vector3(), Quaternion rotation = new Quaternion())
    {

        // grab instance
        T instance = Get(id);
        // An unknown id or an instance without a prefab gives null, and nothing is created in the
        // scene.
        if (null != instance)
        {

            // does it have a prefab?
            if (instance.prefab)
            {
                // instantiate prefab
                GameObject prefabObject = Object.Instantiate(instance.prefab, position, rotation);

                // set name
                prefabObject.name = instance.name;

                // pass along the data instance to it
                V output = prefabObject.AddComponent<V>();

                // The component receives the same cached instance object, so later edits to the
                // cache are visible through it.
                output.SetDataObject(instance);

                // Runs last so overrides see a component that already holds its data instance.
                _PostInstantiateMono(output, data);

                return output;
            }
        }

        return null;

    }

    /// <summary>
    /// Loads all Instances from the database and stores them in the collection.
    /// </summary>
    public void Load(System.Action<T[], WWW> done = null)
    {
        // Everything cached is replaced only after the backend answers; until then Get sees the
        // old list.
        Retrieve((T[] instances, WWW www) =>
        {
            // store them in the collection
            collection.instances = instances;

            // done signal
            if (null != done)
            {
                done(instances, www);
            }
        });
    }

    /// <summary>
    /// Creates a new Instance in the database and reloads all instances in the collection.
    /// </summary>
    /// <param name="instance">Instance.</param>
    public void Create(T instance, System.Action<T, WWW> done = null)
    {
        // create
        Add(instance, (updatedInstance, www) =>
        {
            // reload all
            Load((instances, www2) =>
            {
                // The new id is read from the Add response body, so the returned object is the
                // freshly loaded cached copy.
                if (null != done)
                {
                    // get the id from the return json
                    T updatedInstanceObject = JsonUtility.FromJson<T>(www.text);

                    // Get returns null if the reload no longer lists that id.
                    done(Get(updatedInstanceObject.id), www);
                }
            });
        });
    }

    /// <summary>
    /// Sets an existing instance to store any modified values.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void Set(int id, System.Action<T, WWW> done = null)
    {
        // Sends the cached object itself, so callers change its fields first and then call Set
        // with its id.
        T instance = Get(id);

        Edit(instance, (updatedInstance, www) =>
        {
            // reload all
            Load((instances, www2) =>
            {
                if (null != done)
                {
                    // Passes the Edit response, not the reload response, along with the reloaded
                    // instance.
                    done(Get(id), www);
                }

            });
        });
    }

    /// <summary>
    /// Removes an existing Instance from the database.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void Remove(int id, System.Action<T, WWW> done = null)
    {
        // Captured before the reload so the callback can still hand back the removed instance
        // after it leaves the cache.
        T instance = Get(id);

        Delete(instance, (updatedInstance, www) =>
        {
            // reload all
            Load((instances, www2) =>
            {

                if (null != done)
                {
                    done(instance, www);
                }
            });
        });
    }


    /// <summary>
    /// Gets an instance by id.
    /// </summary>
    /// <returns>The instance, or null if none is found.</returns>
    /// <param name="id">Identifier.</param>
    public T Get(int id)
    {
        foreach (T instance in collection.instances)
        {
            if (instance.id == id) return instance;
        }

        // Null for the class types used here when no id matches.
        return default(T);
    }

}
