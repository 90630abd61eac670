// The engine's frame loop, stand-in for the Unity player's core. For the host program only:
// register scenes, make prefabs, run frames, set input, read what Application asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static string pendingScene;
        internal static int frame;
        internal static Scene active;

        /// <summary>Every line the game printed (Debug.Log, print, OpenURL, exceptions).</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Urls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static bool Quiet;

        public static void Reset()
        {
            foreach (GameObject go in all.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            all.Clear(); scenes.Clear(); destroys.Clear(); loads.Clear(); Log.Clear(); Urls.Clear();
            pendingScene = null; QuitRequested = false; active = default;
            Time.time = 0; Time.timeScale = 1; Time.frameStep = 0.02f; frame = 0;
            Input.Reset(); Physics.pairs.Clear();
            Social.Active = null;
        }

        public static void Register(string name, Action build) => scenes.Add((name, build));
        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);
        internal static string NameOf(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;

        /// <summary>Keeps a GameObject out of the scene: never updated or found, only instantiated.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        public static void Load(string name)
        {
            int index = IndexOf(name);
            if (index < 0) throw new ArgumentException("No scene named " + name);
            pendingScene = null;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToList())
                DestroyNow(go);
            active = new Scene { name = name, buildIndex = index };
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null).ToList()) Refresh(go);
        }

        /// <summary>Every object in the scene, inactive ones too.</summary>
        public static IEnumerable<GameObject> Objects => SceneObjects();

        internal static IEnumerable<GameObject> SceneObjects() =>
            all.Where(g => !g.destroyed && !g.transform.root.gameObject.prefab).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed || go.transform.root.gameObject.prefab) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                bool active = go.activeInHierarchy;
                if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                bool on = active && mb.enabled && !mb.destroyed;
                if (on && !mb.wasEnabled) { mb.wasEnabled = true; Call(mb, "OnEnable"); }
                else if (!on && mb.wasEnabled) { mb.wasEnabled = false; Call(mb, "OnDisable"); }
                if (!go.activeInHierarchy) mb.StopAllCoroutines();
            }
            foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        public static void Frame()
        {
            if (WWW.Pending) System.Threading.Thread.Sleep((int)(Time.frameStep * 1000));
            frame++;
            Time.time += Time.deltaTime;
            Starts();
            if (Time.timeScale > 0)
            {
                // Unity runs FixedUpdate as many times as whole fixedDeltaTime steps fit in the
                // elapsed time, zero or several times a frame; here it runs exactly once per frame
                // whenever timeScale is above zero.
                Each("FixedUpdate");
                Physics.Step();
            }
            foreach (GameObject go in SceneObjects())
                foreach (AI.NavMeshAgent a in go.components.OfType<AI.NavMeshAgent>())
                    if (a.isActiveAndEnabled) a.Move(Time.deltaTime);
            Starts();
            Each("Update");
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && c.steppedFrame != frame && (c.waiting == null || c.waiting())) Step(c);
                foreach (var inv in mb.invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
                    if (!mb.destroyed && mb.invokes.Remove(inv)) Call(mb, inv.method);
            }
            Each("LateUpdate");
            Input.EndFrame();
            foreach (AsyncOperation op in loads.ToArray()) op.Tick();
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null) Load(pendingScene);
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / Time.frameStep));
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        static void Starts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, method);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour mb, string method, object arg = null)
        {
            if (Find(mb.GetType(), method) == null) return false;
            // Any message returning IEnumerator, Awake and Update included, runs as a coroutine
            // here; Unity allows this for Start but rejects it with an error for Awake and Update.
            if (Invoke(mb, method, arg) is IEnumerator e) mb.StartCoroutine(e);
            return true;
        }

        internal static object Invoke(MonoBehaviour mb, string method, object arg)
        {
            MethodInfo m = Find(mb.GetType(), method);
            if (m == null) { Debug.LogError("Method " + method + " not found on " + mb.GetType().Name); return null; }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return Enum.Parse(type, arg.ToString());
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static void Step(Coroutine c)
        {
            if (c.done) return;
            c.steppedFrame = frame;
            c.waiting = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; c.owner.coroutines.Remove(c); return; }
            switch (c.routine.Current)
            {
                case WaitForSeconds w:
                    float at = Time.time + w.seconds;
                    c.waiting = () => Time.time >= at - 1e-4f;
                    break;
                case Coroutine other: c.waiting = () => other.done; break;
                case AsyncOperation op: c.waiting = () => op.isDone; break;
                case WWW www: c.waiting = () => www.isDone; break;
                case IEnumerator inner:
                    Coroutine nested = c.owner.StartCoroutine(inner);
                    c.waiting = () => nested.done;
                    break;
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        /// <summary>
        /// Destroying a Transform is silently ignored here, whereas Unity refuses it and logs an
        /// error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                Kill(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) Stop(mb);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Stop(mb);
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            all.Remove(go);
        }

        static void Stop(MonoBehaviour mb)
        {
            if (mb.wasEnabled) { mb.wasEnabled = false; Call(mb, "OnDisable"); }
            Call(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (Object o in map.Values.ToList())
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParentRaw(parent);
            if (pos.HasValue) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActiveRaw(source.activeSelf);
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    if (t is RectTransform rt) go.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
                    go.transform.localPosition = t.localPosition;
                    go.transform.localRotation = t.localRotation;
                    go.transform.localScale = t.localScale;
                    map[t] = go.transform;
                    continue;
                }
                Component copy = c.ShallowCopy();
                copy.gameObject = go;
                copy.destroyed = false;
                copy.ResetRuntime();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Every instance field, private and non-serialized ones too, is remapped here, while
            // Unity's Instantiate copies and remaps only serialized fields and leaves the others
            // at their initial values.
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public static class Time
    {
        /// <summary>The length of one frame before scaling (the host may change it).</summary>
        public static float frameStep = 0.02f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        /// <summary>
        /// The same value is returned in every method, FixedUpdate included, whereas Unity returns
        /// fixedDeltaTime when deltaTime is read inside FixedUpdate.
        /// </summary>
        public static float deltaTime => frameStep * timeScale;
        public static float unscaledDeltaTime => frameStep;
        /// <summary>
        /// Always 0.02 in this stub and cannot be set, while Unity's fixedDeltaTime is a settable
        /// project value.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount => Host.frame;
    }
}
