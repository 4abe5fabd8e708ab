// Stand-in for the Unity player loop itself: the engine's state (objects, scenes, time, input), the lifecycle
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationFocus) sent by reflection,
// coroutines, Invoke, Destroy at the end of the frame, Instantiate, and scene loading. The host (which plays
// Unity's part) drives it through the public members below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        const string DontDestroyScene = "DontDestroyOnLoad";
        /// <summary>
        /// Every frame advances a fixed sixtieth of a second, scaled by Time.timeScale. Unity
        /// measures the real time each frame took instead.
        /// </summary>
        const double FrameSeconds = 1.0 / 60.0;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<string, Action> sceneTable = new Dictionary<string, Action>();
        static readonly List<string> loadedScenes = new List<string>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static string activeScene = "Untitled";
        static string building;
        static long nextSeq;
        static double time, realtime;

        public static bool QuitRequested { get; set; }

        // ---- host-facing API ----

        public static void Reset()
        {
            foreach (GameObject go in objects) go.m_Destroyed = true;
            foreach (Component c in components) c.m_Destroyed = true;
            objects.Clear();
            components.Clear();
            sceneTable.Clear();
            loadedScenes.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            invokes.Clear();
            coroutines.Clear();
            keysDown = new HashSet<KeyCode>();
            keysPressed = new HashSet<KeyCode>();
            activeScene = "Untitled";
            building = null;
            nextSeq = 0;
            time = realtime = 0;
            Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            QuitRequested = false;
            PlayerPrefs.ClearCache();
            Camera.s_Main = null;
            // Reset seeds Random with a fixed value of 0, so runs repeat the same sequence. Unity
            // seeds it differently at each start.
            Random.InitState(0);
            Cursor.visible = true;
        }

        public static void RegisterScene(string name, Action build) { sceneTable[name] = build; }

        public static void Boot(string scene) { LoadNow(scene, LoadSceneMode.Single); }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = (float)(FrameSeconds * Time.timeScale);
            time += Time.deltaTime;
            Time.time = (float)time;
            // realtimeSinceStartup also moves by the fixed frame length here, not by the wall
            // clock as in Unity.
            realtime += FrameSeconds;
            Time.realtimeSinceStartup = (float)realtime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.m_EnableNotified && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.m_EnableNotified && mb.m_Started && !mb.m_Destroyed)
                    Call(mb, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.lastFrame < Time.frameCount) Step(co);
            coroutines.RemoveAll(co => co.done);

            foreach (var inv in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) CallNamed(inv.owner, inv.method, null, false);
            }

            DG.Tweening.DOTween.Tick(Time.deltaTime);
            keysDown = new HashSet<KeyCode>();

            for (int guard = 0; pendingDestroy.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var (name, mode) in loads) LoadNow(name, mode);
        }

        public static void PressKey(KeyCode k) { keysPressed.Add(k); }

        public static void SendApplicationFocus(bool focus)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed && IsLive(mb.m_GameObject))
                    Call(mb, "OnApplicationFocus", focus);
        }

        public static void SendMessage(GameObject go, string method) { SendMessageTo(go, method, null, false, false); }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/', 2);
            GameObject root = Roots().FirstOrDefault(r => r.name == parts[0]);
            if (root == null || parts.Length == 1) return root;
            return root.transform.Find(parts[1])?.m_GameObject;
        }

        public static IEnumerable<GameObject> Roots()
            => objects.Where(go => !go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene != null).ToArray();

        public static IEnumerable<string> LoadedScenes() => loadedScenes.ToArray();

        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.m_Scene = null;
            return go;
        }

        public static void Print(string tag, string text)
        {
            Console.Out.WriteLine(string.IsNullOrEmpty(text) ? "[" + tag + "]" : "[" + tag + "] " + text);
        }

        public static void SetField(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields);
                if (f != null) { f.SetValue(target, value); return; }
                PropertyInfo p = t.GetProperty(name, Fields);
                if (p != null) { p.SetValue(target, value); return; }
            }
            throw new ArgumentException(target.GetType().Name + " has no field or property '" + name + "'");
        }

        // ---- objects ----

        internal static void RegisterObject(GameObject go)
        {
            go.m_Scene = building ?? activeScene;
            objects.Add(go);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            c.m_Seq = nextSeq++;
            go.m_Components.Add(c);
            components.Add(c);
        }

        static string SceneOf(GameObject go)
        {
            Transform t = go.transform;
            while (t.m_Parent != null) t = t.m_Parent;
            return t.m_GameObject.m_Scene;
        }

        // Live: not destroyed, active in the hierarchy, and in a loaded scene (not a prefab).
        internal static bool IsLive(GameObject go) => go != null && !go.m_Destroyed && go.activeInHierarchy && SceneOf(go) != null;

        internal static void Link(Transform child, Transform parent)
        {
            child.m_Parent?.m_Children.RemoveAll(c => ReferenceEquals(c, child));
            child.m_Parent = parent;
            parent?.m_Children.Add(child);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) return ToRectTransform(go);
                return type.IsInstanceOfType(go.transform) ? go.transform : null;
            }
            // Only the first type named in a RequireComponent attribute is added here. Unity adds
            // every type the attribute names.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && !req.m_Type0.IsAbstract && go.GetComponent(req.m_Type0) == null)
                    AddComponent(go, req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (building == null && c is MonoBehaviour mb && IsLive(go)) Wake(mb);
            return c;
        }

        // A UI object's Transform becomes a RectTransform in place (same parent, children and local TRS).
        static RectTransform ToRectTransform(GameObject go)
        {
            Transform old = go.transform;
            var rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.m_GameObject = go;
            rt.m_Seq = old.m_Seq;
            go.m_Components[0] = rt;
            components[components.FindIndex(c => ReferenceEquals(c, old))] = rt;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.FindIndex(c => ReferenceEquals(c, old))] = rt;
                rt.m_Parent = old.m_Parent;
            }
            foreach (Transform child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            return rt;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
                return objects.Where(IsLive).ToArray();
            return components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed && IsLive(c.m_GameObject)).ToArray();
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (go == null) return;
            go.transform.root.m_GameObject.m_Scene = DontDestroyScene;
        }

        // ---- lifecycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.m_EnableNotified && mb.enabled && !mb.m_Destroyed && IsLive(mb.m_GameObject))
            {
                mb.m_EnableNotified = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            if (!mb.m_EnableNotified) return;
            mb.m_EnableNotified = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || b.m_GameObject == null || building != null || !IsLive(b.m_GameObject)) return;
            if (b.enabled) Wake(mb);
            else if (mb.m_EnableNotified)
            {
                mb.m_EnableNotified = false;
                Call(mb, "OnDisable");
            }
        }

        // After SetActive or SetParent: wake what has become live, disable what has stopped being live.
        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = IsLive(go);
            if (live && !wasLive && building == null) ActivateTree(go);
            else if (!live && wasLive) DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && IsLive(go)) Wake(mb);
                else if (c is ParticleSystem ps && IsLive(go)) ps.Play();
            foreach (Transform child in go.transform.m_Children.ToArray()) ActivateTree(child.m_GameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform child in go.transform.m_Children.ToArray()) DeactivateTree(child.m_GameObject);
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methodCache.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(Fields).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
            methodCache[(type, name, argc)] = found;
            return found;
        }

        // Calls the most-derived method of that name once (virtual calls dispatch to the override); an exception
        // is printed as an [error] line and the frame goes on, as Unity logs it.
        static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(target, m, args);
            return true;
        }

        static void Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Report(e.InnerException, target.GetType().Name + "." + m.Name);
            }
        }

        static void Report(Exception e, string where)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("error", e.GetType().Name + ": " + e.Message + " (in " + where + (at != null ? "; " + at : "") + ")");
        }

        static bool CallNamed(Component c, string method, object value, bool hasValue)
        {
            if (hasValue)
            {
                MethodInfo m1 = FindMethod(c.GetType(), method, 1);
                if (m1 != null && (value == null ? !m1.GetParameters()[0].ParameterType.IsValueType : m1.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    Invoke(c, m1, new[] { value });
                    return true;
                }
            }
            return Call(c, method);
        }

        internal static bool SendMessageTo(GameObject go, string method, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
                if (!c.m_Destroyed) received |= CallNamed(c, method, value, hasValue);
            if (!received && requireReceiver) Print("error", "SendMessage " + method + " has no receiver!");
            return received;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!IsLive(owner.m_GameObject))
            {
                Print("error", "Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine) { lastFrame = Time.frameCount };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            if (!co.owner || !IsLive(co.owner.m_GameObject)) { co.done = true; return; }
            if (time < co.waitUntil - 1e-6) return;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e, co.owner.GetType().Name + " coroutine");
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Only a nested IEnumerator and WaitForSeconds get special handling. Any other
                // yielded value, such as null, WaitForEndOfFrame, WaitUntil or another Coroutine,
                // resumes on the next Frame. In Unity, those yields have their own timing or wait
                // for their condition.
                if (yielded is WaitForSeconds wait) co.waitUntil = time + wait.seconds;
                return;
            }
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, mb)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float seconds) { invokes.Add((owner, method, time + seconds)); }

        // ---- destruction ----

        internal static void Destroy(Object obj)
        {
            if (obj) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (IsLive(go)) DeactivateTree(go);
                DestroyTree(go);
                Link(go.transform, null);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Print("error", "Destroying the transform component is not permitted."); return; }
                DestroyComponent(c);
                c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
            objects.RemoveAll(o => ReferenceEquals(o, go));
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
                if (mb.m_Awoken) Call(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            components.RemoveAll(x => ReferenceEquals(x, c));
        }

        // ---- scenes ----

        internal static void QueueLoad(string name, LoadSceneMode mode) { pendingLoads.Add((name, mode)); }

        // Builds the scene with nothing awake, then wakes what it made: context views first, then the rest in
        // creation order.
        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (!sceneTable.TryGetValue(name, out Action build))
            {
                Print("error", "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Roots().ToArray())
                    if (root.m_Scene != DontDestroyScene) DestroyNow(root);
                loadedScenes.Clear();
                activeScene = name;
            }
            loadedScenes.Add(name);
            long firstSeq = nextSeq;
            building = name;
            try { build(); }
            finally { building = null; }
            var made = components.Where(c => c.m_Seq >= firstSeq).OfType<MonoBehaviour>().ToList();
            // ContextView components are woken before all others, then the rest follow in creation
            // order. This order belongs to the stub; Unity does not promise an Awake order across
            // objects beyond its script execution order settings.
            foreach (MonoBehaviour mb in made.Where(c => c is strange.extensions.context.impl.ContextView).Concat(made.Where(c => !(c is strange.extensions.context.impl.ContextView))))
                if (!mb.m_Destroyed && IsLive(mb.m_GameObject)) Wake(mb);
            Print("scene", "loaded " + name);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).m_GameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(source, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            clone.name = source.name + "(Clone)";
            clone.m_Scene = building ?? activeScene;
            Transform t = clone.transform;
            if (parent != null) Link(t, parent);
            if (hasPose) { t.position = position; t.rotation = rotation; }
            else if (parent == null || worldPositionStays) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            if (building == null && IsLive(clone)) ActivateTree(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, true) { m_ActiveSelf = source.m_ActiveSelf };
            map[source] = go;
            foreach (Component c in source.m_Components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.m_Children)
                Link(CloneTree(child.m_GameObject, map, pairs).transform, go.transform);
            return go;
        }

        // Fields of the component's own classes (down to Component) are copied as Unity serializes them: values,
        // assets and objects (remapped into the copy), arrays and lists (new collections), [Serializable] classes
        // and UnityEvents (copied). Anything else keeps the copy's own initial value, as Unity does.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object value = f.GetValue(from);
                    if (IsSerialized(value?.GetType() ?? f.FieldType)) f.SetValue(to, Remap(value, map));
                }
        }

        static bool IsSerialized(Type t)
            => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
               || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsCopiedClass(t);

        static bool IsCopiedClass(Type t)
        {
            string assembly = t.Assembly.GetName().Name;
            if (!t.IsClass || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)
                || assembly.StartsWith("System") || assembly.StartsWith("Microsoft") || assembly == "netstandard") return false;
            // Compiler-generated classes, such as closures, count as copied classes here. Unity
            // does not serialize them.
            if (t.IsDefined(typeof(SerializableAttribute), false) || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return true;
            for (Type b = t; b != null; b = b.BaseType)
                if (b.Namespace == "UnityEngine.Events") return true;
            return false;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type t = value.GetType();
            if (value is Object || t.IsValueType || value is string) return value;
            if (value is Delegate d)
            {
                Delegate[] parts = d.GetInvocationList();
                for (int i = 0; i < parts.Length; i++)
                {
                    object target = parts[i].Target;
                    object newTarget = target != null && (target is Object || IsCopiedClass(target.GetType())) ? Remap(target, map) : target;
                    if (!ReferenceEquals(newTarget, target)) parts[i] = Delegate.CreateDelegate(parts[i].GetType(), newTarget, parts[i].Method);
                }
                return Delegate.Combine(parts);
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (IsCopiedClass(t))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                map[value] = copy;
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
