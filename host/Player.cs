// The player's part of Unity: settings, scene builders, boot and the typed commands (README lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Player
{
    public const string FirstScene = "0PreStart";
    public static readonly Assembly GameAssembly = Assembly.Load("Game");
    public static bool Ended { get; private set; }
    static GameObject standInCar;

    // Starts the time server and registers the builders and the wiring. Settings come from the environment.
    public static void Setup()
    {
        Ended = false;
        NtpServer.EnsureStarted();
        Scenes.Register();
        EngineLoop.AfterBuild = scene =>
        {
            Wiring.Wire(scene);
            if (scene.name == FirstScene) foreach (var root in scene.GetRootGameObjects()) Object.DontDestroyOnLoad(root);
        };
    }

    public static void Boot() => SceneManager.LoadScene(FirstScene);

    // As Unity quits, once: OnApplicationQuit to live behaviours, then every object disabled and destroyed, then the prefs saved.
    public static void Quit()
    {
        if (Ended) return;
        Ended = true;
        Broadcast("OnApplicationQuit");
        foreach (var root in EngineLoop.AllLiveObjects().Where(g => g.transform.parent == null).ToList()) Object.DestroyImmediate(root);
        PlayerPrefs.Save();
    }

    static void Broadcast(string message, params object[] args)
    {
        foreach (var b in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList()) Call(b, message, args);
    }

    // Runs one typed command; returns all it printed (the game's own lines included).
    public static string Execute(string line)
    {
        var old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { Run(line.Trim()); }
        catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    static void Run(string line)
    {
        if (line == "" || line.StartsWith("#")) return;
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? line.Substring(w[0].Length).Trim() : null;
        switch (w[0])
        {
            case "tap": Tap(w); break;
            case "wait": EngineLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(arg); break;
            case "key": EngineLoop.PressKey(Enum.Parse<KeyCode>(w[1], true)); EngineLoop.Step(); break;
            case "enter": Trigger(arg, "OnTriggerEnter"); break;
            case "leave": Trigger(arg, "OnTriggerExit"); break;
            case "press": Touch(w); Send(w[1], "OnPress", true); break;
            case "drag": var from = UICamera.lastTouchPosition; Touch(w); Send(w[1], "OnDrag", UICamera.lastTouchPosition - from); break;
            case "release": Send(w[1], "OnPress", false); Send(w[1], "OnDragEnd"); break;
            case "pause": Broadcast("OnApplicationFocus", false); Broadcast("OnApplicationPause", true); PlayerPrefs.Save(); break;
            case "resume": Broadcast("OnApplicationPause", false); Broadcast("OnApplicationFocus", true); break;
            case "message": Send(w[1], w[2], string.Join(' ', w.Skip(3))); break;
            case "scenes": PrintScenes(); break;
            case "quit": Quit(); break;
            default: Console.WriteLine("Error: unknown command " + w[0]); break;
        }
    }

    static void Tap(string[] w)
    {
        int dot = w[1].LastIndexOf('.');
        Type type = dot > 0 && !w[1].Contains('/') ? GameType(w[1].Substring(0, dot)) : null;
        if (type == null)
        {
            Send(w[1], "OnClick");
            var go = Find(w[1]);
            if (go?.GetComponent<Collider>() != null) foreach (string mouse in new[] { "OnMouseDown", "OnMouseUpAsButton", "OnMouseUp" }) Send(w[1], mouse);
            // A uGUI object hears the finger through the event system: pointer down, up and click (a Button's click).
            var data = new PointerEventData(EventSystem.current);
            if (go != null) foreach (string pointer in new[] { "OnPointerDown", "OnPointerUp", "OnPointerClick" }) Send(w[1], pointer, data);
            return;
        }
        string name = w[1].Substring(dot + 1);
        string[] args = w.Skip(2).ToArray();
        var target = Object.FindObjectsOfType(type).OfType<Behaviour>().FirstOrDefault(b => b.isActiveAndEnabled) ?? Object.FindObjectOfType(type);
        var m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), args.Length));
        if (target == null || m == null) { Console.WriteLine("Error: no live " + w[1] + " taking " + args.Length + " argument(s)"); return; }
        var ps = m.GetParameters();
        var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        Invoke(target, m, values);
    }

    public static Type GameType(string name) => GameAssembly.GetType(name) ?? GameAssembly.GetTypes().FirstOrDefault(x => x.Name == name);

    static bool Fits(ParameterInfo[] ps, int n) => n <= ps.Length && ps.Skip(n).All(p => p.IsOptional);

    static object Convert(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s, true) : t == typeof(string) ? s : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);

    static void Invoke(object target, MethodInfo m, object[] args)
    {
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    // Calls a life-cycle or message method (public or private, inherited too) when the behaviour has it.
    static void Call(MonoBehaviour b, string name, params object[] args)
    {
        for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m != null) { Invoke(b, m, args); return; }
        }
    }

    public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    // Each loaded scene with its root objects, then the DontDestroyOnLoad roots.
    static void PrintScenes()
    {
        var names = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToList();
        var roots = EngineLoop.AllLiveObjects().Where(g => g.transform.parent == null).ToList();
        foreach (string n in names.Concat(roots.Select(g => g.scene.name)).Distinct())
            Console.WriteLine(n + ": " + string.Join(", ", roots.Where(g => g.scene.name == n).Select(g => g.name)));
    }

    // Prints each active UILabel under the live instances of the class (or under every root), in hierarchy order.
    static void Show(string className)
    {
        IEnumerable<GameObject> tops;
        if (className == null) tops = EngineLoop.AllLiveObjects().Where(g => g.transform.parent == null);
        else
        {
            Type type = GameType(className) ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(x => x.Name == className);
            if (type == null) { Console.WriteLine("Error: no class " + className); return; }
            tops = Object.FindObjectsOfType(type).Select(o => ((Component)o).gameObject);
        }
        var seen = new HashSet<UILabel>();
        foreach (var top in tops)
            foreach (var l in top.GetComponentsInChildren<UILabel>())
                if (l.enabled && seen.Add(l)) Console.WriteLine(PathOf(l.transform) + ": " + (l.text ?? "").Replace("\n", "\\n"));
    }

    // The finger's screen position for press and drag (x y after the path), as NGUI's UICamera keeps it.
    static void Touch(string[] w)
    {
        if (w.Length > 3) UICamera.lastTouchPosition = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
    }

    // As the physics does: the object's trigger and the car's own triggers hear of each other; a trigger whose colliders are all off meets nothing.
    static void Trigger(string path, string message)
    {
        var go = Find(path);
        if (go != null && go.GetComponents<Collider>().Length > 0 && go.GetComponents<Collider>().All(c => !c.enabled)) { Console.WriteLine("trigger off: " + path); return; }
        var car = CarCollider();
        Send(path, message, car);
        if (go == null) return;
        foreach (var own in car.transform.root.GetComponentsInChildren<Collider>().Where(c => c.isTrigger && c.enabled && c.gameObject != go))
            foreach (var b in own.GetComponents<MonoBehaviour>()) Call(b, message, go.GetComponent<Collider>());
    }

    // Sends a message to every behaviour of that active object, as NGUI's UICamera or the physics would.
    static void Send(string path, string message, params object[] args)
    {
        var go = Find(path);
        if (go == null) { Console.WriteLine("Error: no active object " + path); return; }
        foreach (var c in go.GetComponents<MonoBehaviour>()) Call(c, message, args);
    }

    // GameObject.Find, where the last part may end in #n: the n-th active object of that name under the same parent.
    static GameObject Find(string path)
    {
        int hash = path.LastIndexOf('#');
        if (hash < 0) return GameObject.Find(path);
        var first = GameObject.Find(path.Substring(0, hash));
        if (first == null) return null;
        int n = int.Parse(path.Substring(hash + 1));
        var same = first.transform.parent == null ? new[] { first } : first.transform.parent.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy && g.name == first.name).ToArray();
        return n >= 1 && n <= same.Length ? same[n - 1] : null;
    }

    static Collider CarCollider()
    {
        Type loader = GameType("ManagerCarLoader");
        Object mgr = loader == null ? null : Object.FindObjectOfType(loader);
        var car = mgr == null ? null : (loader.GetProperty("selectedCarTransform")?.GetValue(mgr) ?? loader.GetField("selectedCarTransform")?.GetValue(mgr)) as Transform;
        var col = car == null ? null : car.GetComponentInChildren<Collider>();
        if (col != null) return col;
        if (standInCar == null) { standInCar = new GameObject("PlayerCar") { tag = "Player" }; standInCar.AddComponent<BoxCollider>(); }
        return standInCar.GetComponent<Collider>();
    }
}
