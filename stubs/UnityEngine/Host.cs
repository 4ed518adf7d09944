// Stand-in for the Unity engine: the player loop. Host is the stand-in's own class, the only API
// that Unity does not have: a host (the example, a test) builds scenes and prefabs in code, runs
// frames and sets what Input, Screen, Random and Application report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled length of one frame in seconds.</summary>
        public static float frameLength = 0.02f;
        /// <summary>Set by Application.Quit: the host's loop should end.</summary>
        public static bool quitRequested;
        /// <summary>Exceptions thrown by messages, logged and kept as Unity's console would show them.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Where the pointer is, in world units; OnMouseOver goes to the colliders under it.</summary>
        public static Vector2? mousePosition;

        internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touches = new Touch[0];
        internal static bool inFixedStep;

        static int nextId;
        static int frameCount;
        static int building;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> behaviours = new List<Component>();
        static readonly HashSet<Object> pendingDestroy = new HashSet<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static readonly List<Behaviour> toStart = new List<Behaviour>();
        static object pendingScene;

        class Timer { public MonoBehaviour owner; public string method; public float due; public float repeat; }
        class Routine { public Coroutine handle; public float wakeAt; public int frame; }

        internal static int NextId() { return nextId++; }

        // ---- Building scenes and prefabs ----

        /// <summary>
        /// Runs the host's building code as a scene load would: Awake and OnEnable of what it made run
        /// after it, once every field is set.
        /// </summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) AwakeScene();
        }

        /// <summary>A new prefab: an asset that gets no messages, is never found and outlives scene loads.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        /// <summary>A new child object of parent, scene object or prefab.</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            building++;
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            building--;
            if (building == 0 && !IsAsset(go) && go.activeInHierarchy) Activate(go);
            return go;
        }

        static void AwakeScene()
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        // ---- Running ----

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++) Frame();
        }

        public static void Seconds(float seconds)
        {
            Frames(Mathf.CeilToInt(seconds / frameLength - 0.0001f));
        }

        static void Frame()
        {
            float dt = frameLength * Time.timeScale;
            Time.frameDelta = dt;
            Time.now += dt;
            frameCount++;
            RunStarts();
            while (true)
            {
                float step = Time.fixedDeltaTime;
                if (step <= 0f || Time.timeScale <= 0f) { Time.fixedNow = Time.now; break; }
                // Fixed steps catch up to the frame's time with no limit on how many run, whereas
                // Unity caps the catch-up through Time.maximumDeltaTime.
                if (Time.fixedNow + step > Time.now + 1e-5f) break;
                Time.fixedNow += step;
                inFixedStep = true;
                try
                {
                    RunStarts();
                    Broadcast("FixedUpdate");
                    Physics2D.Step(step);
                }
                finally { inFixedStep = false; }
                ProcessDestroys();
            }
            RunStarts();
            Broadcast("Update");
            RunRoutines();
            RunInvokes();
            if (mousePosition.HasValue)
                foreach (Collider2D c in Physics2D.Colliders().Where(c => c.Contains(mousePosition.Value)).ToList())
                    Send(c.gameObject, "OnMouseOver");
            Broadcast("OnGUI");
            foreach (var entry in timedDestroy.Where(e => e.Key <= Time.time).ToList())
            {
                timedDestroy.Remove(entry);
                pendingDestroy.Add(entry.Value);
            }
            ProcessDestroys();
            if (pendingScene != null) LoadPendingScene();
        }

        static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                List<Behaviour> fresh = new List<Behaviour>(toStart);
                toStart.Clear();
                foreach (Behaviour b in fresh)
                {
                    if (b.started || !b.live || b.destroyed) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in behaviours.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || !b.live || !b.started || b.destroyed || Method(b.GetType(), message, null) == null) continue;
                Call(b, message);
            }
        }

        // ---- Messages ----

        internal static MethodInfo Method(Type type, string name, Type arg)
        {
            var key = (type, name, arg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1)
                        && (arg == null || m.GetParameters()[0].ParameterType.IsAssignableFrom(arg)));
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(Component target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name, arg == null ? null : arg.GetType());
            if (m == null) return;
            Invoke(target, m, arg == null ? null : new[] { arg });
        }

        static void Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                // Any message whose method returns IEnumerator is started as a coroutine here,
                // whereas Unity allows that only for Start and some event messages and refuses
                // Awake or Update as coroutines.
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Sends a message to every component of the object, enabled or not, as Unity does for physics messages.</summary>
        internal static void Send(GameObject go, string name, object arg = null)
        {
            foreach (Component c in go.components.ToList())
                if (!c.destroyed && !(c is Behaviour b && !b.awoken)) Call(c, name, arg);
        }

        // ---- Lifetime ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static bool IsAsset(GameObject go) { return go.transform.root.gameObject.asset; }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !IsAsset(g)).ToList();
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            if (type == typeof(GameObject) || type.IsSubclassOf(typeof(GameObject)))
                return SceneObjects().Where(g => g.activeInHierarchy && type.IsInstanceOfType(g)).Cast<Object>().ToList();
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.Live()).Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToList();
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour) behaviours.Add(c);
            GameObject go = c.gameObject;
            if (building == 0 && go.activeInHierarchy && !IsAsset(go)) AwakeComponent(c);
        }

        static void AwakeComponent(Component c)
        {
            if (c.destroyed || c.gameObject.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.live && !b.destroyed && c.gameObject.activeInHierarchy) SetLive(b, true);
        }

        internal static void SetLive(Behaviour b, bool live)
        {
            if (b.live == live) return;
            b.live = live;
            if (live && !b.started) toStart.Add(b);
            Call(b, live ? "OnEnable" : "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (building > 0) return;
            foreach (Component c in go.components.ToList()) AwakeComponent(c);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && b.live) SetLive(b, false);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (IsAsset(go) || go.activeInHierarchy == wasActive) return;
            if (wasActive) Deactivate(go); else Activate(go);
        }

        /// <summary>Null serializable fields get empty values, as Unity's loader gives them.</summary>
        internal static void FillEmpty(Component c)
        {
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (!t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType, true))
                        yield return f;
        }

        /// <summary>Whether Unity's serializer keeps a field of this type: no multi-dimensional or nested arrays, no dictionaries.</summary>
        static bool Serializable(Type t, bool top)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return top && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType) return top && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
            return (t.IsValueType && t.Namespace == typeof(Host).Namespace) || (t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t));
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy.First();
                pendingDestroy.Remove(obj);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !IsAsset(go)) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.live) SetLive(b, false);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
            foreach (Component c in go.components) { c.destroyed = true; Forget(c); }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component c)
        {
            behaviours.Remove(c);
            if (c is MonoBehaviour mb) { CancelInvokes(mb, null); StopCoroutines(mb); }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { building--; }
            if (building == 0 && copy.activeInHierarchy && !IsAsset(copy)) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.m_LocalPosition = source.transform.m_LocalPosition;
            copy.transform.m_LocalRotation = source.transform.m_LocalRotation;
            copy.transform.m_LocalScale = source.transform.m_LocalScale;
            foreach (Component c in source.Live().Where(c => !(c is Transform)).ToList())
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                if (cc is Behaviour) behaviours.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (t.IsValueType) return value;
            if (t.IsSerializable)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in Serialized(t)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(t => t.owner == (object)owner && t.method == method);
        }

        static void RunInvokes()
        {
            while (true)
            {
                Timer next = invokes.Where(t => t.due <= Time.time + 1e-5f).OrderBy(t => t.due).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0f) next.due += next.repeat; else invokes.Remove(next);
                MethodInfo m = Method(next.owner.GetType(), next.method, null);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called."); continue; }
                Invoke(next.owner, m, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { handle = new Coroutine { owner = owner, routine = routine } };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.handle.owner == (object)owner); }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.handle.routine.MoveNext(); }
            catch (Exception e) { errors.Add(e); Debug.LogError(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frameCount;
            // Only WaitForSeconds delays a coroutine here, and any other yielded value resumes it
            // on the next frame after Update. Unity instead waits for a yielded Coroutine to
            // finish and resumes WaitForEndOfFrame after rendering.
            r.wakeAt = r.handle.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < frameCount && r.wakeAt <= Time.time + 1e-5f)
                    Step(r);
        }

        // ---- Scenes ----

        internal static void RequestScene(object scene) { pendingScene = scene; }

        static void LoadPendingScene()
        {
            object request = pendingScene;
            pendingScene = null;
            int index = request is int i ? i : SceneManager.buildList.IndexOf((string)request);
            if (index < 0 || index >= SceneManager.buildList.Count)
            {
                Debug.LogError("Scene '" + request + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            StartScene(index);
        }

        /// <summary>Makes the scene active and raises sceneLoaded, as loading it does; the host builds its objects there.</summary>
        public static void StartScene(string name) { StartScene(SceneManager.buildList.IndexOf(name)); }

        static void StartScene(int index)
        {
            SceneManager.active = new Scene(SceneManager.buildList[index], index);
            Time.levelLoadTime = Time.time;
            List<GameObject> kept = SceneObjects().ToList();
            foreach (GameObject go in kept)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is Behaviour b && b.live) Call(c, "OnLevelWasLoaded", index);
            Build(() => SceneManager.RaiseLoaded(SceneManager.active));
        }

        // ---- Host settings ----

        public static void SetButton(string name, bool held) { buttons[name] = held; }
        public static void SetAxisRaw(string name, float value) { axes[name] = value; }
        public static void SetTouches(params Touch[] current) { touches = current; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void Seed(int seed) { Random.generator = new System.Random(seed); }
        public static void SetDataPath(string path) { Application.dataPath = path; PlayerPrefs.Reload(); }
        public static void SetScenes(params string[] names) { SceneManager.buildList = names.ToList(); }

        /// <summary>Destroys every object and prefab and restores time, input and settings to a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            toStart.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            errors.Clear();
            buttons.Clear();
            axes.Clear();
            touches = new Touch[0];
            mousePosition = null;
            pendingScene = null;
            quitRequested = false;
            building = 0;
            Time.Reset();
            SceneManager.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            Random.generator = new System.Random(0);
            PlayerPrefs.Reload();
            Physics2D.Reset();
            AudioSource.playedAtPoint.Clear();
        }
    }
}
