// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: what scripts inherit (component lookups, enabled, coroutines, Invoke).
using System;
using System.Collections;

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
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool disabled;
        public bool enabled
        {
            get => !disabled;
            // Only MonoBehaviours get OnEnable and OnDisable through EngineLoop; for other
            // behaviours such as AudioSource just the flag changes, whereas Unity stops a disabled
            // AudioSource.
            set { if (disabled != value) return; disabled = !value; if (this is MonoBehaviour b) EngineLoop.EnabledChanged(b); }
        }
        public bool isActiveAndEnabled => !disabled && go.ActiveLive;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started, queued;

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
        public void StopAllCoroutines() => EngineLoop.StopRoutines(this, c => true);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.invokes.Add(new EngineLoop.Invocation { b = this, name = methodName, at = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => EngineLoop.invokes.ForEach(i => { if (ReferenceEquals(i.b, this) && i.name == methodName) i.dead = true; });
        public static void print(object message) => Debug.Log(message);
    }
}
