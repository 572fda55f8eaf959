// Stand-in for NGUI's interactive widgets: buttons, toggles, sliders, pop-up lists, scroll views, grids.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mIsEnabled = true;
	/// <summary>
	/// NGUI works this out from whether the button's collider is enabled, and assigning it switches
	/// that collider. This stub keeps a plain flag and never looks at colliders.
	/// </summary>
	public bool isEnabled { get => enabled && mIsEnabled; set => mIsEnabled = value; }
	// NGUI sends OnClick when the button is tapped; the player's `tap Path` sends it too.
	public virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); } finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;
	public int group;
	public bool startsActive, optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[System.NonSerialized] bool mIsActive = true, mStarted;

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set { if (!mStarted) startsActive = value; else if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	public static UIToggle GetActiveToggle(int group)
	{
		foreach (UIToggle t in list) if (t != null && t.group == group && t.mIsActive) return t;
		return null;
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}
	public void OnClick() { if (enabled) value = !value; }

	public void Set(bool state, bool notify = true)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		if (notify && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = null; }
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;
	public float value
	{
		get => mValue;
		set { float v = Mathf.Clamp01(value); if (mValue != v) { mValue = v; Notify(); } }
	}
	void Start() { Notify(); }
	void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UISlider : UIProgressBar
{
	// A finger pressed on or dragged along the slider sets the value where it is; here the slider spans the screen's width.
	void OnPress(bool pressed) { value = UICamera.lastTouchPosition.x / Screen.width; }
	void OnDrag(Vector2 delta) { OnPress(true); }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;
	public string value
	{
		get => mSelectedItem;
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (value == null || current == this) return;
			UIPopupList old = current;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = old; }
		}
	}
	public void Clear() { items.Clear(); }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f);
	public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f);
	// There are no content bounds here, so nothing is ever out of them.
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical) => false;
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

public class UIDragScrollView : MonoBehaviour { }

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
	// Moves the panel at once instead of springing there over frames.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		go.transform.localPosition = pos;
		sp.enabled = false;
		return sp;
	}
}

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public bool repositionNow { set { if (value) enabled = true; } }

	void Start() { Reposition(); enabled = false; }
	void Update() { Reposition(); enabled = false; }

	public List<Transform> GetChildList()
	{
		List<Transform> l = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeInHierarchy) l.Add(t);
		}
		if (sorting == Sorting.Alphabetic) l.Sort((a, b) => string.Compare(a.name, b.name));
		else if (sorting == Sorting.Horizontal) l.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) l.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return l;
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, cellHeight * -y, z) : new Vector3(cellWidth * y, cellHeight * -x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		onReposition?.Invoke();
	}
}
