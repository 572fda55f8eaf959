/*
 * Scales an NGUI widget and its anchor offsets once, in Awake. The scale comes from the ratio of a
 * DPI-scaled width limit to the screen width, read through two animation curves. Optional extra
 * left or right margins are added, weighted by the second curve.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIResponsive : MonoBehaviour
{
	UIWidget uiWidget;
	[Tooltip("Max value to low resolutions")]
	public AnimationCurve scaleCurve;
	public AnimationCurve adjustAnchorsCurve;
	UIRect.AnchorPoint originalTopAnchor;
	UIRect.AnchorPoint originalBottomAnchor;
	UIRect.AnchorPoint originalLeftAnchor;
	UIRect.AnchorPoint originalRightAnchor;
	Vector2 screenSize;
	float screenDPI;
	#region Adjust Widget
	[Header("Adjust Widget")]
	public bool adjustToLeft;
	public bool adjustToRight;
	public int screenWidthLimit=500;
	public int leftAnchorAdjust = 90;
	public int rightAnchorAdjust = -30;

	#endregion

	void Awake()
	{
		uiWidget = GetComponent<UIWidget>();
		uiWidget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		originalBottomAnchor = uiWidget.bottomAnchor;
		originalLeftAnchor = uiWidget.leftAnchor;
		originalRightAnchor = uiWidget.rightAnchor;
		originalTopAnchor = uiWidget.topAnchor;
		screenSize = NGUITools.screenSize;
		// DPI is clamped to at least 1 because Screen.dpi can report 0; the limit is then scaled
		// by dpi/100. Example: a limit of 500 at 320 dpi becomes 1600.
		screenDPI = Mathf.Clamp (Screen.dpi, 1, Mathf.Infinity);
		screenWidthLimit = Mathf.RoundToInt (screenWidthLimit * (screenDPI*0.01f));

		// Both curves are evaluated at the limit divided by the screen width; a limit of 1600 on a
		// 1080-wide screen evaluates at about 1.48.
		float multXScale = scaleCurve.Evaluate(screenWidthLimit / screenSize.x);
		float multXAnchor = adjustAnchorsCurve.Evaluate (screenWidthLimit / screenSize.x);

		int roundedLeftScale =Mathf.RoundToInt(originalLeftAnchor.absolute * multXScale);
		int roundedRightScale = Mathf.RoundToInt(originalRightAnchor.absolute * multXScale);

		float leftMarginFinal = roundedLeftScale + (leftAnchorAdjust*multXAnchor);
		float rightMarginFinal = roundedRightScale + (rightAnchorAdjust*multXAnchor);

		this.gameObject.transform.localScale = Vector3.one * multXScale;

		// Only sides marked for adjustment get the extra margin; the others keep just the scaled
		// original offset.
		uiWidget.leftAnchor.absolute = adjustToLeft ? Mathf.RoundToInt(leftMarginFinal) : roundedLeftScale;
		uiWidget.rightAnchor.absolute = adjustToRight ?  Mathf.RoundToInt(rightMarginFinal) : roundedRightScale;
		uiWidget.topAnchor.absolute = Mathf.RoundToInt (originalTopAnchor.absolute * multXScale);
		uiWidget.bottomAnchor.absolute = Mathf.RoundToInt (originalBottomAnchor.absolute * multXScale);
	}
}
