// Stand-in for UnityEngine.SceneManagement: scenes are built by the builders registered in EngineLoop.SceneBuilders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
        public bool loaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal SceneData d;
        internal Scene(SceneData d) { this.d = d; }
        public string name => d?.name;
        public bool isLoaded => d != null && d.loaded;
        public GameObject[] GetRootGameObjects() => d?.roots.ToArray() ?? new GameObject[0];
        public bool Equals(Scene o) => d == o.d;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => d?.GetHashCode() ?? 0;
        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static int sceneCount => EngineLoop.scenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(EngineLoop.scenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(EngineLoop.scenes.LastOrDefault(s => s.name == name));

        static string NameAt(int i) => i >= 0 && i < EngineLoop.SceneBuilders.Count ? EngineLoop.SceneBuilders.Keys.ElementAt(i) : "#" + i;
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(NameAt(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Outside a frame the scene is built before this call returns in this stub; Unity
            // always finishes the load on the next frame.
            if (EngineLoop.inFrame) EngineLoop.pendingLoads.Add((sceneName, mode)); else Load(sceneName, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // An unknown scene gives a new operation after the error in this stub; Unity returns
            // null.
            if (!Known(sceneName)) return new AsyncOperation();
            var op = new AsyncOperation { scene = sceneName, mode = mode, isDone = false, progress = 0f };
            EngineLoop.asyncLoads.Add(op);
            return op;
        }
        public static bool UnloadScene(string sceneName)
        {
            var s = EngineLoop.scenes.LastOrDefault(x => x.name == sceneName);
            if (s == null) { Debug.LogError("Scene to unload is invalid: " + sceneName); return false; }
            // The last loaded scene can be unloaded here, leaving no scene; Unity refuses to
            // unload the last loaded scene.
            Unload(s);
            return true;
        }

        static bool Known(string name)
        {
            if (EngineLoop.SceneBuilders.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void Load(string name, LoadSceneMode mode)
        {
            if (!Known(name)) return;
            if (mode == LoadSceneMode.Single) foreach (var s in EngineLoop.scenes.ToArray()) Unload(s);
            var sd = new SceneData { name = name };
            EngineLoop.scenes.Add(sd);
            if (mode == LoadSceneMode.Single || EngineLoop.active == null) EngineLoop.active = sd;
            var (pb, pd) = (EngineLoop.building, EngineLoop.deferred);
            var list = EngineLoop.deferred = new List<MonoBehaviour>();
            EngineLoop.building = sd;
            try { EngineLoop.SceneBuilders[name](); } catch (Exception e) { Debug.LogException(e); }
            try { EngineLoop.AfterBuild?.Invoke(new Scene(sd)); } catch (Exception e) { Debug.LogException(e); }
            (EngineLoop.building, EngineLoop.deferred) = (pb, pd);
            if (pd != null) pd.AddRange(list); else for (int i = 0; i < list.Count; i++) EngineLoop.Wake(list[i]);
            sd.loaded = true;
            try { sceneLoaded?.Invoke(new Scene(sd), mode); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Unload(SceneData s)
        {
            foreach (var g in s.roots.ToArray()) EngineLoop.DestroyNow(g);
            s.loaded = false;
            EngineLoop.scenes.Remove(s);
            if (EngineLoop.active == s) EngineLoop.active = EngineLoop.scenes.FirstOrDefault();
            try { sceneUnloaded?.Invoke(new Scene(s)); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
