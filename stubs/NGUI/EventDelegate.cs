// Stand-in for NGUI's EventDelegate: a callback or a (target, method name) pair, run by Execute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		[NonSerialized] object mValue;
		public Parameter() { }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
		public object value
		{
			get
			{
				// With no field named, NGUI's Parameter passes obj itself, but this stub returns
				// null here, so Execute then passes the parameter type's default.
				if (mValue != null || obj == null || string.IsNullOrEmpty(@field)) return mValue;
				Type t = obj.GetType();
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = t.GetField(@field, f);
				return fi != null ? fi.GetValue(obj) : t.GetProperty(@field, f)?.GetValue(obj);
			}
			set => mValue = value;
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCallback;
	[NonSerialized] MethodInfo mMethod;
	[NonSerialized] Parameter[] mParameters;
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	MethodInfo method => mMethod ??= mTarget == null ? null : mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == mMethodName);

	// One per method argument: set an entry (e.g. new Parameter(slider, "value")) to pass it; unset ones pass defaults.
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null && method != null) mParameters = method.GetParameters().Select(p => new Parameter()).ToArray();
			return mParameters;
		}
	}

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || method == null) return false;
		ParameterInfo[] ps = method.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			object v = mParameters != null && i < mParameters.Length ? mParameters[i].value : null;
			args[i] = v ?? (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
		}
		method.Invoke(mTarget, args);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count;)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception ex) { Debug.LogException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	bool Same(EventDelegate d) => d != null && (mCallback != null ? mCallback.Equals(d.mCallback) : d.mCallback == null && mTarget == d.mTarget && mMethodName == d.mMethodName);

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false) => Add(list, new EventDelegate(callback), oneShot);

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ed, bool oneShot = false)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (ed.Same(d)) return d;
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate ed = new EventDelegate(callback);
		list.Clear();
		list.Add(ed);
		return ed;
	}
}
