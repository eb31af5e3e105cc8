// Stand-in for the Unity runtime's inner loop: object registry, message calls, the frame loop,
// coroutines, cloning, and the hooks the stand-in player uses to start and drive the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Object> _assets = new List<Object>();
        internal static readonly List<Object> _toDestroy = new List<Object>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        static readonly List<Component> _deferred = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Func<GameObject>> _prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static int _deferDepth;
        static bool _creatingAsset;

        /// <summary>Texts given to GUI.Label during the last frame.</summary>
        public static readonly List<string> GUILabels = new List<string>();

        /// <summary>The live scene objects (not prefab assets), in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return _objects.Where(o => !o._destroyed).ToArray(); } }

        public static void Print(string line) { Console.Out.WriteLine(line); }

        // ------------------------------------------------------------------ player hooks

        public static void RegisterScene(string name, Action build) { SceneManager._buildList.Add((name, build)); }

        public static void RegisterPrefab(string path, Func<GameObject> build) { _prefabBuilders[path] = build; }

        internal static GameObject BuildPrefab(string path)
        {
            return _prefabBuilders.TryGetValue(path, out var build) ? CreateAsset(build) : null;
        }

        /// <summary>Builds a prefab asset: its objects never awake or update and belong to no scene.</summary>
        public static GameObject CreateAsset(Func<GameObject> build)
        {
            bool was = _creatingAsset;
            _creatingAsset = true;
            try { return build(); }
            finally { _creatingAsset = was; }
        }

        /// <summary>Runs the game's [RuntimeInitializeOnLoadMethod] methods and loads scene 0.</summary>
        public static void Boot(Assembly game)
        {
            var methods = game.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.a != null).ToList();
            foreach (var x in methods.Where(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)) Invoke(null, x.m, null);
            SceneManager.LoadNow(0, LoadSceneMode.Single);
            foreach (var x in methods.Where(x => x.a.loadType != RuntimeInitializeLoadType.BeforeSceneLoad)) Invoke(null, x.m, null);
        }

        public static void Touch(TouchPhase phase, Vector2 screenPos) { Input._next.Add(new Touch { phase = phase, position = screenPos }); }
        public static void Key(KeyCode key) { Input._nextKeys.Add(key); }

        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var go in Objects)
                if (go.activeInHierarchy)
                    foreach (var c in go._components.ToArray()) Send(c, message, arg == null ? null : new[] { arg });
        }

        /// <summary>Forgets everything: objects, scenes, prefabs, time, input and loaded preferences.</summary>
        public static void Reset()
        {
            foreach (var o in _objects.Concat(_assets).ToArray())
            {
                o._destroyed = true;
                if (o is GameObject go) foreach (var c in go._components) c._destroyed = true;
            }
            _objects.Clear(); _assets.Clear(); _toDestroy.Clear(); _coroutines.Clear();
            _pendingStart.Clear(); _deferred.Clear(); _prefabBuilders.Clear(); GUILabels.Clear();
            _deferDepth = 0; _creatingAsset = false;
            SceneManager.Reset();
            Resources._cache.Clear();
            PlayerPrefs._prefs = null;
            Input._next.Clear(); Input._nextKeys.Clear(); Input._touches.Clear(); Input._keys.Clear();
            Time.timeScale = 1f; Time.time = 0f; Time.unscaledTime = 0f;
            Screen.SetResolution(640, 1136, true);
        }

        // ------------------------------------------------------------------ frame loop

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        public static void RunFrame()
        {
            Input.BeginFrame();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.unscaledDeltaTime = FrameTime;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;

            foreach (var mb in _pendingStart.ToArray())
            {
                if (mb._destroyed) { _pendingStart.Remove(mb); continue; }
                if (!mb._enabled || !mb.gameObject.activeInHierarchy) continue;
                _pendingStart.Remove(mb);
                mb._started = true;
                Send(mb, "Start", null);
            }

            foreach (var body in Live<Rigidbody2D>()) body.Step(Time.deltaTime);
            foreach (var mb in Live<MonoBehaviour>()) if (mb._started) Send(mb, "Update", null);
            RunCoroutines(false);
            foreach (var mb in Live<MonoBehaviour>()) if (mb._started) Send(mb, "LateUpdate", null);
            GUILabels.Clear();
            foreach (var mb in Live<MonoBehaviour>()) if (mb._started) Send(mb, "OnGUI", null);
            RunCoroutines(true);

            while (_toDestroy.Count > 0)
            {
                var list = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            SceneManager.LoadPending();
        }

        /// <summary>Enabled components of type T on active objects.</summary>
        static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var go in _objects.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go._components.ToArray())
                    if (c is T t && !c._destroyed && (!(c is Behaviour b) || b._enabled)) list.Add(t);
            }
            return list;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { _owner = owner, _routine = routine };
            Step(co);
            if (!co._stopped) _coroutines.Add(co);
            return co;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co._stopped || !co._owner || !co._owner.gameObject.activeInHierarchy) { _coroutines.Remove(co); continue; }
                if ((co._wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (co._wait is WaitForSeconds && Time.time < co._resumeAt) continue;
                Step(co);
                if (co._stopped) _coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co._routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { co._stopped = true; return; }
            co._wait = co._routine.Current;
            if (co._wait is WaitForSeconds w) co._resumeAt = Time.time + w._seconds;
        }

        // ------------------------------------------------------------------ lifetime

        internal static void Register(GameObject go)
        {
            if (_creatingAsset) { go._isAsset = true; _assets.Add(go); return; }
            go._scene = SceneManager._building ?? SceneManager._active;
            _objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c._gameObject._isAsset || !c._gameObject.activeInHierarchy) return;
            if (_deferDepth > 0) _deferred.Add(c);
            else Awake(c);
        }

        static void Awake(Component c)
        {
            if (c._awoken || c._destroyed) return;
            c._awoken = true;
            if (c is MonoBehaviour mb) _pendingStart.Add(mb);
            Send(c, "Awake", null);
            if (c is Behaviour b && b._enabled && !c._destroyed) Send(c, "OnEnable", null);
        }

        /// <summary>Runs build with Awake/OnEnable held back until it returns, as a scene file loads.</summary>
        internal static void Deferred(Action build)
        {
            _deferDepth++;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { _deferDepth--; }
            if (_deferDepth > 0) return;
            var list = _deferred.ToArray();
            _deferred.Clear();
            foreach (var c in list) if (!c._destroyed && c._gameObject.activeInHierarchy) Awake(c);
        }

        internal static void Activate(GameObject go)
        {
            if (go._isAsset || !go.activeInHierarchy) return;
            foreach (var c in go._components.ToArray())
            {
                if (!c._awoken) { if (_deferDepth > 0) _deferred.Add(c); else Awake(c); }
                else if (c is Behaviour b && b._enabled) Send(c, "OnEnable", null);
            }
            foreach (var child in go.transform._children.ToArray()) if (child.gameObject._activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go._isAsset) return;
            foreach (var c in go._components.ToArray()) if (c._awoken && c is Behaviour b && b._enabled) Send(c, "OnDisable", null);
            foreach (var child in go.transform._children.ToArray()) if (child.gameObject._activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o._destroyed) return;
            if (o is Transform t) o = t.gameObject;
            if (o is GameObject go)
            {
                foreach (var child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go._components.ToArray()) DestroyComponent(c, go.activeInHierarchy);
                go._destroyed = true;
                var p = go.transform._parent;
                if (p != null) p._children.Remove(go.transform);
                _objects.Remove(go);
            }
            else if (o is Component c)
            {
                DestroyComponent(c, c._gameObject.activeInHierarchy);
                c._gameObject._components.Remove(c);
            }
            else o._destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c._destroyed) return;
            if (c._awoken && active && c is Behaviour b && b._enabled) Send(c, "OnDisable", null);
            if (c._awoken) Send(c, "OnDestroy", null);
            c._destroyed = true;
        }

        // ------------------------------------------------------------------ messages

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition);
            return _messages[(type, name)] = m;
        }

        /// <summary>Calls a message method by name if the component has one; true when it had.</summary>
        internal static bool Send(Component c, string name, object[] args)
        {
            var m = FindMessage(c.GetType(), name);
            if (m == null) return false;
            var pars = m.GetParameters();
            Invoke(c, m, pars.Length == 0 ? null : pars.Select((p, i) => args != null && i < args.Length ? args[i] : p.DefaultValue).ToArray());
            return true;
        }

        static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + frame);
        }

        // ------------------------------------------------------------------ cloning

        static readonly HashSet<Type> _engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform)
        };

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)ScriptableObject.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<Object, Object>());
                return copy;
            }
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Deferred(() =>
            {
                clone = CloneTree(source, map);
                clone._name = source._name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            });
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src._name) { layer = src.layer, tag = src.tag };
            go._activeSelf = src._activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform._children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform._parent = go.transform;
                go.transform._children.Add(cc.transform);
            }
            foreach (var c in go._components) if (!(c is Transform)) Added(c);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && !_engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Events.UnityEventBase e) return e.Copy();
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }
    }
}
