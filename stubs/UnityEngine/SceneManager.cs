// Stand-in for UnityEngine.SceneManagement: a build list of scenes that the stand-in player
// builds in code, loaded at the end of the frame as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal string name;
        internal int buildIndex;
    }

    public struct Scene
    {
        readonly SceneData _data;
        internal Scene(SceneData data) { _data = data; }
        public string name { get { return _data == null ? "" : _data.name; } }
        public int buildIndex { get { return _data == null ? -1 : _data.buildIndex; } }
        public static bool operator ==(Scene a, Scene b) { return a._data == b._data; }
        public static bool operator !=(Scene a, Scene b) { return a._data != b._data; }
        public override bool Equals(object other) { return other is Scene s && s._data == _data; }
        public override int GetHashCode() { return _data == null ? 0 : _data.GetHashCode(); }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> _buildList = new List<(string, Action)>();
        internal static readonly List<SceneData> _loaded = new List<SceneData>();
        internal static readonly SceneData _dontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        internal static SceneData _active = new SceneData { name = "", buildIndex = -1 };
        internal static SceneData _building;
        static readonly List<(int index, LoadSceneMode mode)> _pending = new List<(int, LoadSceneMode)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount { get { return _loaded.Count; } }
        public static Scene GetActiveScene() { return new Scene(_active); }
        public static Scene GetSceneAt(int index) { return new Scene(_loaded[index]); }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = _buildList.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else LoadScene(index, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // No range check here: an index outside the build list throws only when LoadPending
            // reaches it, while Unity logs an error and loads nothing.
            _pending.Add((sceneBuildIndex, mode));
        }

        internal static void LoadPending()
        {
            while (_pending.Count > 0)
            {
                var next = _pending[0];
                _pending.RemoveAt(0);
                LoadNow(next.index, next.mode);
            }
        }

        internal static void LoadNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in Engine.Objects)
                    if (go.transform._parent == null && go._scene != _dontDestroy) Engine.DestroyNow(go);
                _loaded.Clear();
            }
            var scene = new SceneData { name = _buildList[index].name, buildIndex = index };
            _loaded.Add(scene);
            if (mode == LoadSceneMode.Single) _active = scene;
            _building = scene;
            try { Engine.Deferred(_buildList[index].build); }
            finally { _building = null; }
            // Unity prints nothing when a scene loads; this stub writes one such line for each
            // scene loaded or added.
            Engine.Print("[scene] " + scene.name + (mode == LoadSceneMode.Single ? " loaded" : " added"));
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(new Scene(scene), mode); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal static void Reset()
        {
            _buildList.Clear();
            _loaded.Clear();
            _pending.Clear();
            _active = new SceneData { name = "", buildIndex = -1 };
            _building = null;
            sceneLoaded = null;
        }
    }
}
