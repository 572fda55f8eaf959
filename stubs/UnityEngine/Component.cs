// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: what scripts inherit (component lookups, enabled, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public void GetComponents<T>(List<T> results) => go.GetComponents(results);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => go.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => go.GetComponentsInChildren(includeInactive, result);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => go.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool disabled;
        public bool enabled
        {
            get => !disabled;
            set { if (disabled != value) return; disabled = !value; if (this is MonoBehaviour b) EngineLoop.EnabledChanged(b); }
        }
        public bool isActiveAndEnabled => !disabled && go.ActiveLive;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started, queued;
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.Method(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineLoop.StartRoutine(this, EngineLoop.Call(this, m, value) as IEnumerator, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopRoutines(this, c => c.root == routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName) => EngineLoop.StopRoutines(this, c => c.method == methodName);
        public void StopAllCoroutines() => EngineLoop.StopRoutines(this, c => true);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.invokes.Add(new EngineLoop.Invocation { b = this, name = methodName, at = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => EngineLoop.invokes.ForEach(i => { if (ReferenceEquals(i.b, this)) i.dead = true; });
        public void CancelInvoke(string methodName) => EngineLoop.invokes.ForEach(i => { if (ReferenceEquals(i.b, this) && i.name == methodName) i.dead = true; });
        public bool IsInvoking() => EngineLoop.invokes.Exists(i => ReferenceEquals(i.b, this) && !i.dead);
        public bool IsInvoking(string methodName) => EngineLoop.invokes.Exists(i => ReferenceEquals(i.b, this) && i.name == methodName && !i.dead);
        public static void print(object message) => Debug.Log(message);
    }
}
