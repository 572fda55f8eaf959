// Stand-in for UnityEngine.GameObject: components, activation, tags, Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal SceneData rootScene;
        internal bool inactive;

        public GameObject(string name) : this(name, true) => EngineLoop.AddRoot(this);
        internal GameObject(string name, bool detached) { objName = name; tr = new Transform { go = this }; components.Add(tr); }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity raises an error for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any value is stored as the layer here, while Unity reports an error for a layer outside
        /// 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => !inactive;
        public bool activeInHierarchy { get { for (var t = tr; t != null; t = t.parent_) if (t.go.inactive) return false; return true; } }
        public Scene scene => new Scene(tr.root.go.rootScene);
        internal bool Live => !destroyed && tr.root.go.rootScene != null;
        internal bool ActiveLive => Live && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (inactive != value) return;
            bool was = ActiveLive;
            inactive = !value;
            if (ActiveLive != was) { if (was) EngineLoop.Deactivate(this); else EngineLoop.Activate(this); }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && !rt.IsAbstract && GetComponent(rt) is null) AddComponent(rt);
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(tr) ? tr : ReplaceTransform(type);
            var c = (Component)EngineLoop.New(type);
            c.go = this;
            components.Add(c);
            EngineLoop.Defaults(c, type, 0);
            if (c is MonoBehaviour b && ActiveLive) EngineLoop.Queue(b);
            return c;
        }

        internal Transform ReplaceTransform(Type type)
        {
            var o = tr; var n = (Transform)EngineLoop.New(type);
            n.go = this; n.lp = o.lp; n.lr = o.lr; n.ls = o.ls; n.parent_ = o.parent_;
            n.children.AddRange(o.children);
            foreach (var ch in n.children) ch.parent_ = n;
            if (o.parent_ != null) o.parent_.children[o.parent_.children.IndexOf(o)] = n;
            components[0] = tr = n;
            return n;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => Down(includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Down(includeInactive).OfType<T>().ToArray();
        public T GetComponentInParent<T>() => Up(false).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Up(includeInactive).OfType<T>().ToArray();

        IEnumerable<Component> Down(bool all)
        {
            if (!all && !activeInHierarchy) yield break;
            foreach (var c in components.ToArray()) yield return c;
            foreach (var ch in tr.children.ToArray()) foreach (var c in ch.go.Down(all)) yield return c;
        }
        IEnumerable<Component> Up(bool all)
        {
            for (var t = tr; t != null; t = t.parent_)
                if (all || t.go.activeInHierarchy) foreach (var c in t.go.components.ToArray()) yield return c;
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = Send(methodName, parameter);
            foreach (var c in Down(true).OfType<Transform>().Skip(1).ToArray()) any |= c.go.Send(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        internal bool Send(string method, object value)
        {
            bool any = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                var m = EngineLoop.Method(c.GetType(), method, value != null);
                if (m == null) continue;
                any = true;
                EngineLoop.Call(b, m, value);
            }
            return any;
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var g in EngineLoop.AllLiveObjects())
            {
                if (g.objName != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.tr; int i = parts.Length - 1;
                while (i > 0 && parts[i - 1] != "" && t.parent_ != null && t.parent_.go.objName == parts[i - 1]) { t = t.parent_; i--; }
                if (i == 0 || rooted && i == 1 && t.parent_ == null) return g;
            }
            return null;
        }
    }
}
