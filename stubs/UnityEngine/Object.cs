// Stand-in for UnityEngine.Object: instance ids, fake null after Destroy, Destroy/Instantiate/FindObjectsOfType/DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id;
        internal bool destroyed;
        internal string objName = "";

        public string name
        {
            get => this is Component c ? c.go?.objName : objName;
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }
        public int GetInstanceID() => id != 0 ? id : id = ++nextId;
        public override int GetHashCode() => GetInstanceID();
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!(obj is null)) EngineLoop.doomed.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = (target as GameObject) ?? (target as Component)?.go;
            if (g is null) return;
            // A child object, or a component on one, takes its whole root hierarchy into the
            // persistent scene in this stub; Unity logs a warning that DontDestroyOnLoad only
            // works for root GameObjects and does not apply it.
            g = g.tr.root.go;
            if (g.rootScene == null || g.rootScene == EngineLoop.ddol) return;
            g.rootScene.roots.Remove(g);
            g.rootScene = EngineLoop.ddol;
            EngineLoop.ddol.roots.Add(g);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, true, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool stays, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = (original as GameObject) ?? (original as Component)?.go;
            if (src is null)
            {
                var o = (Object)original.MemberwiseClone();
                o.id = 0;
                o.objName = original.objName + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            foreach (var kv in map.Where(kv => kv.Key is Component).ToList())
            {
                EngineLoop.CopyFields((Component)kv.Key, (Component)kv.Value, map);
                EngineLoop.Defaults(kv.Value, kv.Value.GetType(), 0);
            }
            root.objName = src.objName + "(Clone)";
            var st = src.tr; var rt = root.tr;
            if (parent is null || stays) { rt.lp = st.position; rt.lr = st.rotation; }
            if (parent is null) EngineLoop.AddRoot(root); else rt.Attach(parent, stays);
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
            if (root.ActiveLive) EngineLoop.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
        {
            var d = new GameObject(s.objName, true) { tag = s.tag, layer = s.layer, inactive = s.inactive };
            map[s] = d;
            foreach (var c in s.components)
            {
                Component n;
                if (c is Transform t)
                {
                    if (t.GetType() != typeof(Transform)) d.ReplaceTransform(t.GetType());
                    n = d.tr; d.tr.lp = t.lp; d.tr.lr = t.lr; d.tr.ls = t.ls;
                }
                else { n = (Component)EngineLoop.New(c.GetType()); n.go = d; d.components.Add(n); }
                if (c is Behaviour b) ((Behaviour)n).disabled = b.disabled;
                map[c] = n;
            }
            foreach (var ch in s.tr.children)
            {
                var dc = CloneTree(ch.go, map);
                dc.tr.parent_ = d.tr;
                d.tr.children.Add(dc.tr);
            }
            return d;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var l = Live(type).ToList();
            var a = typeof(Object).IsAssignableFrom(type) ? Array.CreateInstance(type, l.Count) : new Object[l.Count];
            for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
            return (Object[])a;
        }
        static IEnumerable<Object> Live(Type type)
        {
            foreach (var g in EngineLoop.AllLiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
            }
        }
    }
}
