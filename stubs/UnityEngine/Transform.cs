// Stand-in for UnityEngine.Transform: the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Walks a copy of the child list, so reparenting inside the loop skips no child; Unity
        /// walks the live list by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => parent_ == null ? lp : parent_.TransformPoint(lp); set => lp = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        public Quaternion rotation { get => parent_ == null ? lr : parent_.rotation * lr; set => lr = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies scales axis by axis and ignores rotation; Unity's value reflects rotated
        /// parents with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => parent_ == null ? ls : Vector3.Scale(parent_.lossyScale, ls);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) { for (var t = this; t != null; t = t.parent_) p = t.lp + t.lr * Vector3.Scale(t.ls, p); return p; }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent_ != null) p = parent_.InverseTransformPoint(p);
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(ls.x == 0 ? 0 : p.x / ls.x, ls.y == 0 ? 0 : p.y / ls.y, ls.z == 0 ? 0 : p.z / ls.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.objName == part);
                if (t == null) return null;
            }
            return t;
        }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parent_) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parent_)) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot set the parent of " + go.objName + " to one of its children."); return; }
            bool was = go.ActiveLive;
            var scene = root.go.rootScene;
            if (parent_ != null) parent_.children.Remove(this); else go.rootScene?.roots.Remove(go);
            go.rootScene = null;
            if (p == null) { Vector3 wp = position; Quaternion wr = rotation; parent_ = null; if (worldPositionStays) { lp = wp; lr = wr; } if (scene != null) { go.rootScene = scene; scene.roots.Add(go); } }
            else Attach(p, worldPositionStays);
            if (go.ActiveLive != was) { if (was) EngineLoop.Deactivate(go); else EngineLoop.Activate(go); }
        }
        internal void Attach(Transform p, bool stays)
        {
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            parent_ = p; p.children.Add(this);
            if (stays)
            {
                position = wp; rotation = wr;
                var ps = p.lossyScale;
                ls = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
        }
    }
}
