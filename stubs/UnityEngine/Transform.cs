// Stand-in for UnityEngine.Transform and RectTransform: parent/children in creation order, position and scale (no rotation maths), UI rects.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new();
        Vector3 local;
        Vector3 scale = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        internal void CopyFrom(Transform t) { local = t.local; scale = t.scale; localRot = t.localRot; if (this is RectTransform r && t is RectTransform s) r.CopyRect(s); }

        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && p.gameObject.keep) gameObject.keep = true;
            Host.ActiveChanged(gameObject, before);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => parentField == null ? scale : Vector3.Scale(parentField.lossyScale, scale);
        public Vector3 position
        {
            get => parentField == null ? local : parentField.TransformPoint(local);
            set => local = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        /// <summary>
        /// World and local rotation are one value here, and TransformPoint ignores rotation
        /// entirely, so a rotated parent does not turn its children.
        /// </summary>
        public Quaternion rotation { get => localRot; set => localRot = value; }

        public Vector3 TransformPoint(Vector3 p) { var s = lossyScale; return position + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z); }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale; var d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 size = new Vector2(100, 100);
        Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f);
        Vector2 pivotField = new Vector2(0.5f, 0.5f);

        internal void CopyRect(RectTransform s) { size = s.size; min = s.min; max = s.max; pivotField = s.pivotField; }

        /// <summary>
        /// anchoredPosition is simply localPosition here, whatever the anchors are, whereas Unity
        /// measures it from the anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchorMin { get => min; set => min = value; }
        public Vector2 anchorMax { get => max; set => max = value; }
        /// <summary>
        /// The rect is sized by sizeDelta alone here; Unity adds the parent's size times (anchorMax
        /// - anchorMin), so stretched rects come out smaller here.
        /// </summary>
        public Rect rect => new Rect(-pivotField.x * size.x, -pivotField.y * size.y, size.x, size.y);
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(size, pivotField);
            set { var d = value - offsetMin; size -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivotField); }
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // With a camera (a Screen Space - Camera canvas) the point goes into its world, and the rect takes its world scale.
            if (cam != null) screenPoint = cam.ScreenToWorldPoint(screenPoint);
            var r = rect.rect; var p = (Vector2)rect.position; var s = cam != null ? (Vector2)rect.lossyScale : Vector2.one;
            return screenPoint.x >= p.x + r.xMin * s.x && screenPoint.x <= p.x + r.xMax * s.x && screenPoint.y >= p.y + r.yMin * s.y && screenPoint.y <= p.y + r.yMax * s.y;
        }
    }
}
