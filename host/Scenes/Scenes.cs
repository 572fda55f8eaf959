// The scene builders in place of the scene files. Each game area adds its part of a scene from its own file:
// a static method of `partial class Scenes` marked [Builds("2Game")]; a scene's parts run by Order, then by method name.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class BuildsAttribute : Attribute
{
    public readonly string Scene;
    public int Order;
    public BuildsAttribute(string scene) { Scene = scene; }
}

public static partial class Scenes
{
    // Every scene the game loads by name (SceneLoader, LoadingScene, CarLifeGuard), in build order (index = position); parts may add more.
    public static readonly string[] Names = { "0PreStart", "0Start", "1MainMenu", "2Game", "3CarStore", "4Workshop", "00Reset", "MapAditive", "LoadingScene", "LoadingScene0Start", "LoadingSceneReset", "5CreditStore" };

    public static void Register()
    {
        var parts = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .SelectMany(m => m.GetCustomAttributes<BuildsAttribute>().Select(a => (a, m)))
            .OrderBy(p => p.a.Order).ThenBy(p => p.m.Name, StringComparer.Ordinal).ToList();
        foreach (string name in Names.Concat(parts.Select(p => p.a.Scene)).Distinct())
        {
            var build = parts.Where(p => p.a.Scene == name).Select(p => p.m.CreateDelegate<Action>()).ToList();
            EngineLoop.SceneBuilders[name] = build.Count == 0 ? () => new GameObject(name) : () => build.ForEach(b => b());
        }
    }

    // A new root object holding the given components, in the order given.
    public static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    // A new child object under parent, active or not; Add puts a component on it.
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Child(Component parent, string name, bool active = true) => Child(parent.gameObject, name, active);

    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Child(parent, name, active).AddComponent<T>();

    public static T Add<T>(Component parent, string name, bool active = true) where T : Component => Add<T>(parent.gameObject, name, active);

    // A tap on that object (through its button, or a new one) calls target's method; Button makes it a new widget under parent.
    public static void Tap(Component on, MonoBehaviour target, string method) =>
        (on.GetComponent<UIButton>() ?? on.gameObject.AddComponent<UIButton>()).onClick.Add(new EventDelegate(target, method));

    public static UIWidget Button(GameObject parent, string name, MonoBehaviour target, string method)
    {
        var w = Add<UIWidget>(parent, name);
        Tap(w, target, method);
        return w;
    }

    // The text of a data file under src/Data/, found by walking up from the program's and the working folder.
    public static string Data(string file)
    {
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Data", file);
                if (File.Exists(p)) return File.ReadAllText(p);
            }
        throw new FileNotFoundException("src/Data/" + file);
    }

    // A prefab holding one component, its engine and NGUI fields filled with prefab children (a [Serializable] board's under a child named after it).
    public static GameObject Prefab(string name, Type type)
    {
        var p = EngineLoop.NewPrefab(name);
        FillChildren(p.AddComponent(type), p.transform);
        return p;
    }

    public static void FillChildren(object o, Transform parent)
    {
        foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var ft = f.FieldType;
            if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly != Player.GameAssembly && f.GetValue(o) as UnityEngine.Object == null)
            {
                var ch = EngineLoop.NewPrefab(f.Name);
                ch.transform.SetParent(parent, false);
                f.SetValue(o, ch.AddComponent(ft));
            }
            else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute)) && ft.Assembly == Player.GameAssembly && f.GetValue(o) is object v)
            {
                var board = EngineLoop.NewPrefab(f.Name);
                board.transform.SetParent(parent, false);
                FillChildren(v, board.transform);
            }
        }
    }
}
