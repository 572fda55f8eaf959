/*
 * Keeps a UI marker on a Minimap in step with a target transform, or with the fixed position when
 * no target is set. Each LateUpdate converts the world position and rotation through the map, can
 * clamp the point inside the map, resizes the marker for the current zoom and writes the local
 * position last. A short touch released on the marker fires its Button as a click. Start must run
 * first, since it caches the parent Minimap and the components every later call uses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Blip1 : MonoBehaviour, IPointerUpHandler {

	//the target can be a transform(actually, the car transform) or a position
	public Transform target;
	public Vector3 position;
	public bool keepInBounds = true;

	//when the map is not moving there is not OnPointerUp and the map is falsly selected
	private Minimap map;

	// cached components
	private RectTransform myRectTransform;
	private CanvasGroup canvasGroup;

	public float minimunScale = 1f;

	public bool lockScale;
	public bool lockRotation;
	public bool lockPosition;

	//different zoom in case of be a map item
	public bool isMap;
	public bool scaleWithZoom;
	
	//to open the info panel
	private Button button;

	void Start () {
		map = GetComponentInParent<Minimap>();
		myRectTransform = GetComponent<RectTransform>();
		canvasGroup = GetComponent<CanvasGroup>();
		button = GetComponent<Button>();
		Zoom();
	}

	private void Zoom()
	{
		// The scale never drops below minimunScale: with minimunScale 1 and zoomLevel 0.5 it is 1,
		// and with zoomLevel 2 it is 2.
		float localScale = Mathf.Max(minimunScale, map.zoomLevel);
		if (!scaleWithZoom)
		{
			myRectTransform.localScale = new Vector3(localScale, localScale, 1);
		}

		//sometime this is shity, sometimes is the mouse up the shity one
		myRectTransform.rect.Set (myRectTransform.rect.x, myRectTransform.rect.y, myRectTransform.rect.width * localScale, myRectTransform.rect.width * localScale);
	}


	Vector3 GetTargetPosition()
	{
		Vector3 result = position;
		
		if (target != null)
		{
			result = target.position;
		}
		
		return result;
	}
	 
	Quaternion GetTargetRotation()
	{
		Quaternion result = Quaternion.identity;
		
		if (target != null)
		{
			result = target.rotation;
		}
		
		return result;
	}

	void LateUpdate()
	{

		Vector2 newPos = map.TransformPosition(GetTargetPosition(), false, isMap);

		// Markers that scale with zoom are resized in the block further down, so only one path
		// sets the scale each frame.
		if (!lockScale && !scaleWithZoom )
		{
			float localScale = Mathf.Max(minimunScale, map.zoomLevel);
			UpdateScale(localScale);
		}
		
		if (keepInBounds)
		{
			newPos = map.MoveInside(newPos);
		}
		
		if (!lockRotation)
		{
			myRectTransform.localEulerAngles = map.TransformRotation(GetTargetRotation().eulerAngles);
		}else
		{
			myRectTransform.localEulerAngles = Vector3.zero;
		}

		if(lockPosition)
		{
			myRectTransform.localEulerAngles = Vector3.zero;
		}

		if(scaleWithZoom)
		{
			// Inside the zoom range the scale is interpolated: srcZoom 1, dstZoom 3 and zoomLevel
			// 2 give 0.5, so minimunScale 1 and maxScale 2 give 1.5. Below the range it stays at
			// minimunScale, and above it at maxScale.
			if(map.zoomLevel >= map.srcZoom && map.zoomLevel <= map.dstZoom)
			{
				float zoomDif = map.dstZoom-map.srcZoom;
				
				float percentZoom = (map.zoomLevel - map.srcZoom)/zoomDif;
				
				float newScale = Mathf.Lerp(minimunScale, map.maxScale, percentZoom);
				
				UpdateScale(newScale);
			}else
			{
				float newScale = map.zoomLevel < map.srcZoom ? minimunScale : map.maxScale;
				UpdateScale(newScale);
			}
		}


		myRectTransform.localPosition = new Vector3(newPos.x, newPos.y, 0);
	}

	private void UpdateScale(float scale)
	{
		myRectTransform.localScale = new Vector3(scale, scale, 1);
		
		myRectTransform.rect.Set (myRectTransform.rect.x, myRectTransform.rect.y, myRectTransform.rect.width * scale, myRectTransform.rect.width * scale);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// A release counts as a click only within clickThreashold seconds of the map's touch
		// start, e.g. a touch at 10.0 and a release at 10.2 with a threshold of 0.3.
		float clickTime = Time.time - map.touchStartTime;
		if (clickTime <= map.clickThreashold)
		{
			if(!map.swipeBeforPointerUp && !GUIPnMapController.guiOpened)
			{
				button.onClick.Invoke();
			}
		}
		// After the reset, a release with no new touch measures from -1 and so normally exceeds
		// the threshold.
		map.touchStartTime = -1;
	}
}
