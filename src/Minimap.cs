using UnityEngine;
using UnityEngine.EventSystems;

// The pannable uGUI map under which Blip1/BlipMapTexture markers sit: turns world positions into map positions around its centre target.
public class Minimap : MonoBehaviour, IPointerDownHandler, IDragHandler
{
	// centre of the map (e.g. TargetMap); the world origin when unset
	public Transform target;
	// map units per world unit
	public float worldScale = 1f;
	public float zoomLevel = 1f;
	// zoom range over which markers with scaleWithZoom grow up to maxScale
	public float srcZoom = 1f;
	public float dstZoom = 3f;
	public float maxScale = 2f;
	// longest press, in seconds, that still counts as a click on a marker
	public float clickThreashold = 0.3f;
	[HideInInspector]
	public float touchStartTime = -1;
	[HideInInspector]
	public bool swipeBeforPointerUp;

	private Vector2 pan;

	// The map panel above this minimap (the map scene's, not the HUD radar's) has no other caller of its Init; back closes the map.
	void Start()
	{
		GUIPnMapController panel = GetComponentInParent<GUIPnMapController>();
		if(panel != null)
		{
			panel.Init();
			BackButton.instance.AddAction(Close);
		}
	}

	void OnDestroy()
	{
		if(BackButton.instance != null)
		{
			BackButton.instance.RemoveAction(Close);
		}
	}

	// Unloads the map scene (the back action and the map's close button).
	public void Close()
	{
		ManagerScenes.instance.UnloadSceneAditive(SceneLoader.AditiveSceneToName(AdvScene.MAP));
	}

	// rotateWithTarget turns the map with the target (radar style); map items follow the map's zoom, other items keep scale 1.
	public Vector2 TransformPosition(Vector3 worldPosition, bool rotateWithTarget, bool isMapItem)
	{
		Vector3 offset = worldPosition - (target != null ? target.position : Vector3.zero);
		if(rotateWithTarget && target != null)
		{
			offset = Quaternion.AngleAxis(-target.eulerAngles.y, Vector3.up) * offset;
		}
		float zoom = isMapItem ? zoomLevel : 1f;
		return new Vector2(offset.x, offset.z) * (worldScale * zoom) + pan;
	}

	public Vector2 MoveInside(Vector2 point)
	{
		RectTransform rt = GetComponent<RectTransform>();
		if(rt == null)
		{
			return point;
		}
		Rect r = rt.rect;
		return new Vector2(Mathf.Clamp(point.x, r.xMin, r.xMax), Mathf.Clamp(point.y, r.yMin, r.yMax));
	}

	// North-up map: a marker turns by its own yaw.
	public Vector3 TransformRotation(Vector3 rotation)
	{
		return new Vector3(0, 0, -rotation.y);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		touchStartTime = Time.time;
		swipeBeforPointerUp = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		pan += eventData.delta;
		swipeBeforPointerUp = true;
	}
}
