// Stand-in for the Unity engine: the player loop. EngineHost.Step is the one call a host makes to
// run a frame (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, then the
// destroys and scene loads asked for during the frame); RegisterPrefab hands Resources.Load a
// GameObject to copy. Engine messages are found by name and called by reflection, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        internal static bool inFrame;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        /// <summary>Advances time by deltaTime (scaled by Time.timeScale) and runs one frame.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                ForEachBehaviour(null);
                // FixedUpdate runs exactly once per Step whenever the scaled delta is above zero,
                // whereas the engine runs it once per fixedDeltaTime of elapsed time, which can
                // mean zero or several times in one frame.
                if (Time.deltaTime > 0f) ForEachBehaviour("FixedUpdate");
                ForEachBehaviour("Update");
                RunInvokes();
                RunCoroutines(false);
                ForEachBehaviour("LateUpdate");
                RunCoroutines(true);
            }
            finally
            {
                inFrame = false;
            }
            foreach (var pair in timedDestroy.Where(p => p.Value <= Time.time).ToList())
            {
                timedDestroy.Remove(pair);
                pendingDestroy.Add(pair.Key);
            }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            SceneManager.ProcessQueue();
            Input.EndFrame();
        }

        /// <summary>Makes prefab the asset that Resources.Load(path) returns: it leaves the scene and receives no messages.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
            }
            prefab.SetActive(true);
            prefabs[path] = prefab;
        }

        internal static GameObject Prefab(string path)
        {
            GameObject go;
            return prefabs.TryGetValue(path, out go) ? go : null;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        // ---- activation and messages ----

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.IsAlive) Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy && child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb) Call(mb, "Awake", null, false);
            }
            var b = c as Behaviour;
            if (b != null && b.enabled && c.IsAlive && c.owner.activeInHierarchy) Enable(b);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && c.IsAlive) Disable(b);
                if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enableCalled) return;
            b.enableCalled = true;
            if (b is MonoBehaviour mb) Call(mb, "OnEnable", null, false);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is MonoBehaviour mb) Call(mb, "OnDisable", null, false);
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (!methodCache.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                found = methodCache[key] = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the named message on mb; an exception is logged, as the engine does. A trigger or collision
        /// message written as a coroutine runs as one. False when mb has no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            object result;
            bool found = TryCall(mb, name, arg, hasArg, out result);
            if ((name.StartsWith("OnTrigger") || name.StartsWith("OnCollision")) && result is IEnumerator routine) StartCoroutine(mb, routine, null);
            return found;
        }

        internal static object CallForResult(MonoBehaviour mb, string name, object arg)
        {
            object result;
            TryCall(mb, name, arg, arg != null, out result);
            return result;
        }

        static bool TryCall(MonoBehaviour mb, string name, object arg, bool hasArg, out object result)
        {
            result = null;
            MethodInfo[] candidates = Methods(mb.GetType(), name);
            MethodInfo m = candidates.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates.FirstOrDefault();
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : new object[0];
            try
            {
                result = m.Invoke(mb, args);
                if (name == "Start" && result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        static void ForEachBehaviour(string message)
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || !mb.IsAlive || !mb.enabled || !go.activeInHierarchy || !mb.awoken) continue;
                    if (!mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start", null, false);
                    }
                    if (message != null && mb.IsAlive && mb.enabled && go.activeInHierarchy) Call(mb, message, null, false);
                }
            }
        }

        /// <summary>Sends a message to every MonoBehaviour on an active object (OnLevelWasLoaded after a scene load).</summary>
        internal static void Broadcast(string message, object arg, bool hasArg)
        {
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.IsAlive && go.activeInHierarchy) Call(mb, message, arg, hasArg);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            Advance(co);
            if (!co.finished) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                co.finished = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack[co.stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.finished = true;
                    return;
                }
                if (co.finished) return;
                if (!more)
                {
                    co.stack.RemoveAt(co.stack.Count - 1);
                    if (co.stack.Count == 0) { co.finished = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    co.stack.Add(nested);
                    continue;
                }
                co.waitingOn = y;
                if (y is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitingOn;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.time >= co.resumeAt;
            if (y is AsyncOperation op) return op.isDone;
            if (y is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (y is Coroutine other) return other.finished;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.finished || !co.owner.IsAlive || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (!Ready(co, endOfFrame)) continue;
                Advance(co);
                if (co.finished) coroutines.Remove(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToList())
            {
                if (!invokes.Contains(entry)) continue;
                if (!entry.owner.IsAlive) { invokes.Remove(entry); continue; }
                if (Time.time < entry.at) continue;
                if (entry.repeat > 0f) entry.at += entry.repeat; else invokes.Remove(entry);
                Call(entry.owner, entry.method, null, false);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            // Outside Step the object goes at once, while the engine always defers destruction to
            // the end of the current frame.
            if (inFrame) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
            else DestroyNow(obj);
        }

        internal static void DestroyLater(Object obj, float at) { timedDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                return;
            }
            var c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b) Disable(b);
                if (c is MonoBehaviour mb) ForgetBehaviour(mb, true);
                c.destroyed = true;
                c.owner.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) ForgetBehaviour(mb, !go.isAsset);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void ForgetBehaviour(MonoBehaviour mb, bool sendOnDestroy)
        {
            if (sendOnDestroy && mb.awoken) Call(mb, "OnDestroy", null, false);
            StopCoroutines(mb, x => true);
            CancelInvokes(mb, null);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Any other original becomes a field-for-field shallow copy, so lists and other
                // reference fields stay shared with it; the engine's Instantiate copies the
                // serialized data instead.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var created = new List<GameObject>();
            GameObject root = CloneTree(source, map, created);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            foreach (GameObject go in created) go.isAsset = false;
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (root.activeInHierarchy) Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> created)
        {
            var copy = new GameObject(source.name);
            copy.isAsset = true;
            created.Add(copy);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            if (source.transform is RectTransform) copy.ReplaceTransform(new RectTransform());
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || !c.IsAlive) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map, created).transform.SetParent(copy.transform, false);
            return copy;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsStatic || f.IsInitOnly) return false;
            if (f.DeclaringType.Assembly == typeof(EngineHost).Assembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool SerializableType(Type t)
        {
            // Any struct passes here, while the engine serializes only its own structs and those
            // marked Serializable.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && SerializableType(f.FieldType)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object uo)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            var instance = Activator.CreateInstance(t, true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
