// Stand-in for the Unity engine: objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int __nextId;
        internal static readonly Dictionary<int, Object> live = new Dictionary<int, Object>();
        readonly int __id = ++__nextId;
        internal bool destroyed;
        string __name;

        public Object() { live[__id] = this; }

        public virtual string name { get { return __name; } set { __name = value; } }
        public int GetInstanceID() { return __id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && IsNull(this); }
        public override int GetHashCode() { return __id; }

        internal virtual void __Destroy() { destroyed = true; live.Remove(__id); }

        /// <summary>Marks the object for destruction at the end of the frame.</summary>
        public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
        public static void DestroyImmediate(Object o) { if (o) o.__Destroy(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)__Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies the whole object tree; fields that point inside the original point at the copy,
        /// and events start without listeners, as after Unity's serialisation.
        /// </summary>
        static Object __Clone(Object original)
        {
            GameObject source = (original as GameObject) ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = __CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Transform from)
                {
                    Transform to = (Transform)pair.Value;
                    to.localPosition = from.localPosition;
                    to.localRotation = from.localRotation;
                    to.localScale = from.localScale;
                }
                if (!(pair.Key is Component)) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!JsonUtility.IsSerialized(f) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                        // A reference to a list, array or plain class is assigned as is, so the
                        // copy shares it with the original; Unity's Instantiate serialises such a
                        // field, when its type can be serialised, and gives the copy its own.
                        f.SetValue(pair.Value, value);
                    }
            }
            copy.name = source.name + "(Clone)";
            return original is GameObject ? copy : map[original];
        }

        static GameObject __CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform) __CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            copy.SetActive(source.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }

        /// <summary>Components of that type on the scene's active objects, as an array of that very type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched here, so a call for GameObject finds nothing, whereas
            // Unity returns the active game objects.
            var found = Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool __active = true;

        public GameObject() : this("New Game Object") { }

        /// <summary>Its transform is a RectTransform where the types name one.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
            AddComponent(transformType);
            Engine.objects.Add(this);
            foreach (Type t in components) if (t != transformType) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return __active; } }
        public bool activeInHierarchy { get { return __active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { __active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>As the engine, null where the object already holds a Transform or a Rigidbody.</summary>
        public Component AddComponent(Type type)
        {
            if ((typeof(Transform).IsAssignableFrom(type) && components.Count > 0) || (type == typeof(Rigidbody) && GetComponent<Rigidbody>() != null)) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>This object's and its active descendants' components of that type.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.__children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal override void __Destroy()
        {
            if (destroyed) return;
            transform.SetParent(null, false);
            foreach (Transform child in transform) child.gameObject.__Destroy();
            foreach (Component c in components.ToArray()) c.__Destroy();
            Engine.objects.Remove(this);
            base.__Destroy();
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal override void __Destroy()
        {
            gameObject.components.Remove(this);
            base.__Destroy();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its end at once, waiting on each yielded request; an exception ends
        /// the routine and is logged, as the engine does.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity logs an error and does not start the routine when the game object is inactive,
            // and it waits a frame on a yielded null; this stub has no such check and goes
            // straight on for any value but a WWW or an IEnumerator.
            try
            {
                while (routine.MoveNext())
                {
                    if (routine.Current is WWW www) www.Wait();
                    else if (routine.Current is IEnumerator inner) StartCoroutine(inner);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }
}
