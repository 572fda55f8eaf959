// Stands in for the scene file's references: fills the null serialized reference fields of the game's components after a build.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Wiring
{
    /// <summary>
    /// The open generic Singleton type; IsSingleton walks a type's bases and compares each generic
    /// definition with it, so a subclass of Singleton&lt;AdsPlayerManager&gt; counts.
    /// </summary>
    static readonly Type Singleton = Player.GameAssembly.GetType("Singleton`1");

    public static void Wire(Scene scene)
    {
        // The true argument includes inactive objects, so components under disabled children are
        // wired too.
        var all = scene.GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
        foreach (var c in all) Wire(c);
    }

    // Wires one game component: each null serialized reference field gets a live singleton, an ancestor's component, or a new child.
    public static void Wire(MonoBehaviour c)
    {
        if (c == null || c.GetType().Assembly != Player.GameAssembly) return;
        // Stops at the first base type outside the game assembly, so engine fields are never
        // touched; DeclaredOnly reads each field only at its declaring level.
        for (Type t = c.GetType(); t != null && t.Assembly == Player.GameAssembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                // Follows Unity's serialization rule: public or [SerializeField], and not
                // [NonSerialized], readonly or hidden.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || f.IsDefined(typeof(HideInInspector))) continue;
                if (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft.IsInterface)) continue;
                // Unity's overloaded == also treats destroyed objects as null, so those are
                // replaced as well.
                if (f.GetValue(c) as Object != null) continue;
                f.SetValue(c, Make(c, f.Name, ft));
            }
    }

    static Object Make(MonoBehaviour owner, string name, Type ft)
    {
        if (ft.Assembly == Player.GameAssembly)
        {
            if (IsSingleton(ft) && Object.FindObjectOfType(ft) is Component live) return live;
            // The search starts on the owner itself, then climbs to the root.
            for (Transform a = owner.transform; a != null; a = a.parent)
                if (a.GetComponent(ft) is Component held && held != null) return held;
        }
        // For engine types, and for game types with no match, a child named after the field is
        // made.
        var child = new GameObject(name);
        child.transform.SetParent(owner.transform, false);
        if (ft == typeof(GameObject)) return child;
        if (ft == typeof(Transform)) return child.transform;
        var added = child.AddComponent(ft);
        // The new component is wired in turn; the cast gives null for non-MonoBehaviours, which
        // Wire skips.
        Wire(added as MonoBehaviour);
        return added;
    }

    public static bool IsSingleton(Type t)
    {
        for (; t != null; t = t.BaseType) if (t.IsGenericType && t.GetGenericTypeDefinition() == Singleton) return true;
        return false;
    }
}
