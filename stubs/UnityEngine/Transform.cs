// Stand-in for the Unity engine: the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Vector3 __localPosition;
        Quaternion __localRotation = Quaternion.identity;
        Vector3 __localScale = Vector3.one;
        Transform __parent;
        internal readonly List<Transform> __children = new List<Transform>();

        public Vector3 localPosition { get { return __localPosition; } set { __localPosition = value; } }
        public Quaternion localRotation { get { return __localRotation; } set { __localRotation = value.unit; } }
        public Vector3 localScale { get { return __localScale; } set { __localScale = value; } }
        public Vector3 localEulerAngles { get { return __localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>
        /// The scales are multiplied axis by axis, ignoring rotation; Unity derives lossyScale from
        /// the world matrix, so the two differ under a rotated parent with uneven scale.
        /// </summary>
        public Vector3 lossyScale { get { return __parent == null ? __localScale : Vector3.Scale(__parent.lossyScale, __localScale); } }

        public Vector3 position
        {
            get { return __parent == null ? __localPosition : __parent.__ToWorld(__localPosition); }
            set { __localPosition = __parent == null ? value : __parent.__ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return __parent == null ? __localRotation : (__parent.rotation * __localRotation).unit; }
            set { localRotation = __parent == null ? value : Quaternion.Inverse(__parent.rotation) * value.unit; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal Vector3 __ToWorld(Vector3 local) { return position + rotation * Vector3.Scale(lossyScale, local); }

        internal Vector3 __ToLocal(Vector3 world)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (world - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get { return __parent; } set { SetParent(value); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            __parent?.__children.Remove(this);
            __parent = parent;
            parent?.__children.Add(this);
            if (!worldPositionStays) return;
            position = p;
            rotation = r;
            Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
            __localScale = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
        }

        public int childCount { get { return __children.Count; } }
        public Transform GetChild(int index) { return __children[index]; }
        public IEnumerator GetEnumerator() { return __children.ToList().GetEnumerator(); }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = __localRotation * turn;
            else rotation = turn * rotation;
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = __localRotation * turn;
            else rotation = turn * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
        }
    }

    /// <summary>A UI rectangle of sizeDelta, centred on its position; on a screen-space canvas its world corners are screen points.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Unity places the rectangle by its pivot and anchors, which this stub lacks, so these
        /// corners match Unity's only for a centred pivot and anchors that meet at one point.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            float w = sizeDelta.x / 2f, h = sizeDelta.y / 2f;
            corners[0] = __ToWorld(new Vector3(-w, -h, 0));
            corners[1] = __ToWorld(new Vector3(-w, h, 0));
            corners[2] = __ToWorld(new Vector3(w, h, 0));
            corners[3] = __ToWorld(new Vector3(w, -h, 0));
        }
    }
}
