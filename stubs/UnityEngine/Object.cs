// Stand-in for the Unity engine: Object, GameObject, Component and Behaviour, with the engine's
// lifetime rules (activation, Awake/OnEnable/OnDisable/OnDestroy, destroy at the end of the frame,
// Instantiate as a copy of the object and its components' fields) kept in plain bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Gives Object Unity's null rules, where a destroyed object equals null and converts to false.
    /// GameObject keeps its own component list, active flag and scene, and hands each lifetime
    /// event (wake, activate, deactivate, destroy, clone) to EngineHost. Component and Behaviour
    /// reach everything through their owner GameObject. Behaviour.enabled fires enable or disable
    /// callbacks only when the component has been awoken and its owner is active in the hierarchy
    /// and not an asset.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal bool IsAlive { get { return !destroyed; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) { EngineHost.DestroyLater(obj, Time.time + t); return; }
            EngineHost.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj) { if (obj != null) EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.sceneField = SceneManager.dontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && c.IsAlive) found.Add(c);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Clone(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Transform parent) { return EngineHost.Clone(original, null, null, parent); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal Scene sceneField;
        bool active = true;
        Transform ownTransform;

        /// <summary>
        /// tag is a plain field that takes any string, and CompareTag and FindGameObjectsWithTag
        /// just compare it, unlike Unity, where setting a tag not defined in the Tag Manager
        /// throws, as does FindGameObjectsWithTag with such a tag.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// layer takes any int here, while Unity allows only 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            sceneField = SceneManager.sceneForNewObjects;
            bool rect = componentTypes.Contains(typeof(RectTransform));
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
            EngineHost.Register(this);
            foreach (Type t in componentTypes) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }
        public Scene scene { get { return ownTransform.root.gameObject.sceneField; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform parent = ownTransform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string other) { return tag == other; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (isAsset) { active = value; return; }
            bool before = activeInHierarchy;
            active = value;
            bool after = activeInHierarchy;
            if (!before && after) EngineHost.Activate(this);
            else if (before && !after) EngineHost.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            c.name = name;
            components.Add(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = ownTransform;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            foreach (Transform child in old.children.ToArray()) child.parent = t;
            Transform parent = old.parent;
            old.parent = null;
            components[components.IndexOf(old)] = t;
            t.owner = this;
            t.name = name;
            ownTransform = t;
            t.parent = parent;
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(ownTransform is RectTransform) && type == typeof(RectTransform)) ReplaceTransform(new RectTransform());
                return ownTransform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && !isAsset) EngineHost.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && c.IsAlive) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.Where(c => c is T && c.IsAlive).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return ownTransform.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return ownTransform.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return ownTransform.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && c.IsAlive) received |= EngineHost.Call(mb, methodName, value, true);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (Transform t in ownTransform.GetComponentsInChildren<Transform>()) t.gameObject.SendMessage(methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in EngineHost.LiveObjects())
                {
                    if (root.transform.parent != null || root.name != parts[0]) continue;
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) t = root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return EngineHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started, enableCalled;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public bool CompareTag(string other) { return owner.tag == other; }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner == null || owner.isAsset || !owner.activeInHierarchy || !awoken) return;
                if (value) EngineHost.Enable(this); else EngineHost.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }
}
