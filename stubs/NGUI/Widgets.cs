// Stand-in for NGUI's widgets, panels, roots and cameras: they hold what is set on them and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable] public class AnchorPoint { public float relative; public int absolute; public AnchorPoint() { } public AnchorPoint(float relative) { this.relative = relative; } }
	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(1f), bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint(1f);
	public Transform cachedTransform => transform;
	public GameObject cachedGameObject => gameObject;
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	public AspectRatioSource keepAspectRatio;
	[NonSerialized] public UIGeometry geometry = new UIGeometry();
	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set { Color c = mColor; c.a = value; mColor = c; } }
	public int depth { get => mDepth; set => mDepth = value; }
	public virtual Material material { get; set; }
	/// <summary>
	/// NGUI takes the midpoint of the widget's world corners. Here it is the transform's position,
	/// which can differ from the widget's middle when its pivot is not centered.
	/// </summary>
	public Vector3 worldCenter => transform.position;
}

public class UIGeometry { public BetterList<Vector3> verts = new BetterList<Vector3>(); public BetterList<Vector2> uvs = new BetterList<Vector2>(); public BetterList<Color> cols = new BetterList<Color>(); }
public class BetterList<T> : List<T> { public int size => Count; }

public class UIBasicSprite : UIWidget
{
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] protected float mFillAmount = 1f;
	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";
	public string spriteName { get => mSpriteName; set => mSpriteName = value; }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	public bool fixedAspect;
	public Texture mainTexture { get => mTexture; set => mTexture = value; }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get => mText; set => mText = value ?? ""; }
}

public class UIDrawCall : MonoBehaviour { public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip } }

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] UIDrawCall.Clipping mClipping;
	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public UIDrawCall.Clipping clipping { get => mClipping; set => mClipping = value; }
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();
	protected virtual void OnEnable() { list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public static List<UICamera> list = new List<UICamera>();
	/// <summary>
	/// NGUI refreshes this from mouse and touch input. No code in this stub writes it, so it keeps
	/// whatever is assigned to it.
	/// </summary>
	public static Vector2 lastTouchPosition;
	public static Camera mainCamera => list.Count > 0 ? list[0].GetComponent<Camera>() : null;
	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
