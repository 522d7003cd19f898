// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs around a scene, its
// serializer's defaults and copies, coroutines, and the host's entry points (BeginScene, EndScene,
// MakePrefab, Frame, PressKeys). A plain replacement written for this project; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal float waitUntil = -1;
        internal Coroutine waitFor;
    }

    /// <summary>
    /// The host's side of the stand-in: builds a scene, runs frames and feeds input.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
        static bool loading;

        /// <summary>The scene's root objects, in order.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Clears the old scene; objects made until EndScene form the new one and are not awoken yet.</summary>
        public static void BeginScene()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Resources.assets.Clear();
            LeanTween.Clear();
            Input.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            loading = true;
        }

        /// <summary>The whole scene exists: its active objects' behaviours are awoken and enabled.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (GameObject root in roots.ToArray()) Activate(root);
        }

        /// <summary>Takes an object out of the scene as an asset: not found, awoken or updated until instantiated.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            roots.Remove(prefab);
            prefab.isAsset = true;
        }

        /// <summary>Holds and presses the keys for the next frame.</summary>
        public static void PressKeys(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys) Input.Press(key);
        }

        /// <summary>One frame: Start, Update, coroutines, tweens, then the frame's destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, behaviours);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && IsLive(mb)) { mb.started = true; Send(mb, "Start"); }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && IsLive(mb)) Send(mb, "Update");
            }

            RunCoroutines();
            LeanTween.Update(deltaTime);

            foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            Input.Clear();
        }

        static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Collect(GameObject go, List<MonoBehaviour> into)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.enabled) into.Add(mb);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, into);
        }

        internal static IEnumerable<Component> FindAll(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in roots.ToArray()) FindIn(root, type, found);
            return found;
        }

        static void FindIn(GameObject go, Type type, List<Component> found)
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.components.Where(type.IsInstanceOfType));
            foreach (Transform child in go.transform.children) FindIn(child.gameObject, type, found);
        }

        #region Messages

        /// <summary>Calls a parameterless message such as Awake or Update, declared on the type or a base; an exception is logged as Unity does.</summary>
        static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.enableNotified && mb.gameObject.activeInHierarchy) { mb.enableNotified = true; Send(mb, "OnEnable"); }
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb && mb.enableNotified) { mb.enableNotified = false; Send(mb, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfField == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfField = value;
            Moved(go, was);
        }

        static void Moved(GameObject go, bool wasActive)
        {
            if (loading) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (loading || !(behaviour is MonoBehaviour mb) || mb.owner == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.enableNotified) { mb.enableNotified = false; Send(mb, "OnDisable"); }
        }

        internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
        {
            bool was = t.gameObject.activeInHierarchy;
            Vector3 world = t.position;
            if (t.parentField != null) t.parentField.children.Remove(t);
            else roots.Remove(t.gameObject);
            t.parentField = parent;
            if (parent != null) parent.children.Add(t);
            else if (!t.gameObject.isAsset) roots.Add(t.gameObject);
            if (worldPositionStays) t.position = world;
            Moved(t.gameObject, was);
        }

        #endregion

        #region Objects

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Create(type);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && !loading) Wake(mb);
            return c;
        }

        /// <summary>A new object with Unity's serializer defaults.</summary>
        internal static object Create(Type type)
        {
            object o = Activator.CreateInstance(type, true);
            ApplyDefaults(o, 0);
            return o;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unlike Unity, OnDestroy is never sent, neither to a destroyed component nor to the
        /// behaviours of a destroyed object and its children. Only OnDisable is sent, and only to
        /// behaviours that had received OnEnable.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.enableNotified) { mb.enableNotified = false; Send(mb, "OnDisable"); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies a whole hierarchy as Unity does: serialized fields copied, lists and [Serializable] values deep,
        /// references into the copied hierarchy pointing into the copy. The copy is in the scene and awoken at once.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            if (source == null)
            {
                Object copy = (Object)CopyValue(original, map, 0, true);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            }
            clone.name = source.name + "(Clone)";
            clone.activeSelfField = source.activeSelfField;
            clone.isAsset = false;
            if (parent != null)
            {
                clone.transform.parentField = parent;
                parent.children.Add(clone.transform);
            }
            else roots.Add(clone);
            if (position.HasValue) clone.transform.position = position.Value;
            if (!loading) Activate(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform);
            go.isAsset = true;
            go.activeSelfField = source.activeSelfField;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)go.transform).rect = rect.rect;
                ((RectTransform)go.transform).pivot = rect.pivot;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.isAsset = false;
                childCopy.transform.parentField = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        #endregion

        #region Serializer

        static FieldInfo[] SerializedFields(Type type)
        {
            if (!serializedFields.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                            list.Add(f);
                    }
                }
                serializedFields[type] = fields = list.ToArray();
            }
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>Made without a constructor where the class has none without parameters, as Unity's serializer does.</summary>
        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Serialized strings become "", lists and arrays empty, [Serializable] classes a new instance, recursively.</summary>
        static void ApplyDefaults(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                object value = f.GetValue(o);
                Type t = f.FieldType;
                if (value == null)
                {
                    if (t == typeof(string)) value = "";
                    else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (IsList(t)) value = Activator.CreateInstance(t);
                    else if (IsSerializableClass(t)) value = New(t);
                    if (value != null) f.SetValue(o, value);
                }
                if (value != null && IsSerializableClass(t)) ApplyDefaults(value, depth + 1);
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth, false));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool asset)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object obj && !asset) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (depth > 9) return null;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, false), i);
                return copy;
            }
            if (value is IList list && IsList(value.GetType()))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1, false));
                return copy;
            }
            object result = New(value.GetType());
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        #endregion

        #region Coroutines

        /// <summary>
        /// Unity refuses, with an error, to start a coroutine whose object is inactive. This starts
        /// it anyway and runs it at once up to its first yield; the next RunCoroutines then drops
        /// it, because its owner's object is not active in the hierarchy.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!moved) { co.stack.Pop(); continue; }

                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (yielded is Coroutine other)
                {
                    if (other.done) continue;
                    co.waitFor = other;
                }
                else if (yielded is WaitForSeconds wait) co.waitUntil = Time.time + wait.seconds;
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>A coroutine stops with its owner's object; the others resume once what they wait on is over.</summary>
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (Time.frameCount < co.resumeFrame) continue;
                if (co.waitUntil >= 0 && Time.time + 0.0001f < co.waitUntil) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                co.waitUntil = -1;
                co.waitFor = null;
                Step(co);
            }
        }

        #endregion
    }
}
