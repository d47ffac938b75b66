// Stand-in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour: hierarchy, components, lifecycle hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool activeSelfField = true;
        internal bool keep;
        internal bool asset;
        Transform transformField;

        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transformField = new Transform();
            Attach(transformField);
            bool awake = types == null || !types.Contains(Host.NoAwake);
            if (types != null && types.Any(t => typeof(RectTransform).IsAssignableFrom(t))) MakeRect();
            Host.Register(this);
            if (types != null)
                foreach (var t in types) if (t != Host.NoAwake && !typeof(Transform).IsAssignableFrom(t)) AddComponentNoAwake(t);
            if (awake) Host.Activate(this);
        }

        public Transform transform => transformField;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool before = activeInHierarchy;
            activeSelfField = value;
            Host.ActiveChanged(this, before);
        }

        internal void MakeRect()
        {
            if (transformField is RectTransform) return;
            var rt = new RectTransform();
            rt.CopyFrom(transformField);
            var parent = transformField.parent;
            var kids = transformField.children.ToList();
            int index = components.IndexOf(transformField);
            rt.gameObjectField = this;
            components[index] = rt;
            if (parent != null) { int i = parent.children.IndexOf(transformField); parent.children[i] = rt; rt.parentField = parent; }
            foreach (var k in kids) { k.parentField = rt; rt.children.Add(k); }
            transformField = rt;
        }

        void Attach(Component c) { c.gameObjectField = this; components.Add(c); }

        internal Component AddComponentNoAwake(Type t)
        {
            if (typeof(RectTransform).IsAssignableFrom(t)) { MakeRect(); return transformField; }
            if (typeof(Transform).IsAssignableFrom(t)) return transformField;
            if (Host.NeedsRect(t)) MakeRect();
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            return c;
        }

        public Component AddComponent(Type t)
        {
            var c = AddComponentNoAwake(t);
            Host.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, true);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive, bool self)
        {
            if (!includeInactive && !self && !go.activeSelf) return;
            foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            if (!includeInactive && self && !(go.activeInHierarchy || go.asset)) return; // the object itself is searched even when inactive, as in Unity
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list, includeInactive, false);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var go in Host.SceneObjects())
                    if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = go.transform;
                        for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField?.transform;
        public override string name { get => gameObjectField?.name ?? ""; set { if (gameObjectField != null) gameObjectField.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => enabledField;
            set { if (enabledField == value) return; enabledField = value; Host.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => enabledField && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        /// <summary>
        /// Unity's MonoBehaviour can also stop a single routine with StopCoroutine. This stub can
        /// only stop all of this behaviour's coroutines.
        /// </summary>
        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new();
        internal IEnumerator root;
        internal bool done;
        internal object waiting;
        internal float resumeAt;
    }

    public class YieldInstruction { }
    public class CustomYieldInstruction : IEnumerator
    {
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    /// <summary>
    /// Unity's WaitForSecondsRealtime takes its time in the constructor and is a
    /// CustomYieldInstruction. This one has no such argument, so seconds always stays 0.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Unity's CreateInstance also runs the new object's Awake and OnEnable. This stub only
        /// constructs it through Activator, so neither runs.
        /// </summary>
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }
}
