// Stand-in for UnityEngine.Object: identity, destroyed-is-null, Instantiate (deep clone), Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int id = nextId++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public int GetInstanceID() => id;
        public override string ToString() => name;
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o && o.id == id;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj, float t = 0) { if (!IsNull(obj)) Host.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A target that is not a root marks its whole root as kept here. Unity only keeps root
            // objects and just warns for any other target.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        /// <summary>
        /// The worldPositionStays argument is ignored here. The copy always keeps the original's
        /// local position and scale under the new parent, which Unity does only when the argument
        /// is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Copy(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Copy(original, parent, t => { t.position = position; t.rotation = rotation; });

        static T Copy<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Cloner.Clone(go, parent, map);
            place?.Invoke(copy.transform);
            Host.Activate(copy);
            return original is GameObject ? copy as T : (T)map[original];
        }
    }

    /// <summary>Copies a hierarchy as Unity's serializer would: serialized fields only, references into the original's own parts pointed at the copy's.</summary>
    static class Cloner
    {
        public static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(original, parent, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
                foreach (var f in SerializedFields(from.GetType()))
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, Host.NoAwake);
            map[src] = go;
            go.layer = src.layer;
            go.activeSelfField = src.activeSelf;
            if (src.transform is RectTransform) go.MakeRect();
            go.transform.CopyFrom(src.transform);
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = go.AddComponentNoAwake(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabled;
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform.children.ToArray())
                CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new();
        internal static List<FieldInfo> SerializedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var list)) return list;
            list = new List<FieldInfo>();
            for (var ty = t; ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component); ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.Name.Contains('<') && ty.Assembly != typeof(Object).Assembly) continue;
                    if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null || ty.Namespace != null && ty.Assembly == typeof(Object).Assembly)
                        list.Add(f);
                }
            fieldCache[t] = list;
            return list;
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // Delegates stay shared with the original here. Unity does not serialize delegate
            // fields, so its copy keeps the field's initial value.
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), t.GetElementType(), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, t.GetGenericArguments()[0], map));
                return nl;
            }
            if (v is Events.UnityEventBase ev) return ev.CloneFor(map);
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch { return v; }
            // Every instance field of a nested plain object is copied here, public or not, and its
            // class need not be marked Serializable. Unity's serializer copies neither kind.
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(n, CopyValue(f.GetValue(v), f.FieldType, map));
            return n;
        }
    }
}
