// Stand-in for the Unity engine: cameras, lights, renderers, materials, gizmos and physics boxes.
// Nothing is drawn; the values are kept for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The fixed screen size in pixels.</summary>
        public const float WIDTH = 1920f, HEIGHT = 1080f;
        public float orthographicSize = 5f;

        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>An orthographic view: the screen's middle is on the camera's axis, z ahead of it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / HEIGHT;
            return transform.position + transform.rotation * new Vector3((position.x - WIDTH / 2f) * unit, (position.y - HEIGHT / 2f) * unit, position.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        Material __own;

        /// <summary>On first read the renderer gets its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (__own == null) sharedMaterial = __own = new Material(sharedMaterial);
                return __own;
            }
            set { sharedMaterial = __own = value; }
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
            foreach (var o in source.offsets) offsets[o.Key] = o.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public void SetColor(string property, Color value) { colors[property] = value; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 o) ? o : new Vector2(0, 0); }

        /// <summary>The colours and texture offsets that were set, for the host to print.</summary>
        public override string ToString()
        {
            return name + ": " + string.Join(", ", colors.Select(c => c.Key + " " + c.Value).Concat(offsets.Select(o => o.Key + " offset " + o.Value)));
        }
    }

    /// <summary>Keeps each shape drawn, with its colour; nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<(string shape, Color color, Vector3 at, Vector3 size)> drawn = new List<(string, Color, Vector3, Vector3)>();

        public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add(("line", color, from, to)); }
        public static void DrawSphere(Vector3 center, float radius) { drawn.Add(("sphere", color, center, Vector3.one * radius)); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add(("wirecube", color, center, size)); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The world box round the turned and scaled corners.</summary>
        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.__ToWorld(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.__ToWorld(center + Vector3.Scale(size / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }
}
