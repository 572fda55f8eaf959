using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BlipMapTexture : MonoBehaviour {
	public Vector3 position;

	//when the map is not moving there is not OnPointerUp and the map is falsly selected
	private Minimap map;

	// cached components
	private RectTransform myRectTransform;

	public float minimunScale = 1f;

	public bool lockScale;
	public bool lockRotation;
	public bool lockPosition;
	public bool keepInBounds = true;

	void Start () {
		map = GetComponentInParent<Minimap>();
		myRectTransform = GetComponent<RectTransform>();
		Zoom();
	}

	/// <summary>
	/// Unlike Blip1, the texture always takes the clamped zoom scale at start.
	/// </summary>
	private void Zoom()
	{
		float localScale = Mathf.Max(minimunScale, map.zoomLevel);
		myRectTransform.localScale = new Vector3(localScale, localScale, 1);
		
		//sometime this is shity, sometimes is the mouse up the shity one
		myRectTransform.rect.Set (myRectTransform.rect.x, myRectTransform.rect.y, myRectTransform.rect.width * localScale, myRectTransform.rect.width * localScale);
	}
	
	void LateUpdate()
	{
		
		// The last argument marks this as a map item, so it uses the map-item transform of the
		// minimap.
		Vector2 newPos = map.TransformPosition(position, false, true);
		
		if (!lockScale)
		{
			float localScale = Mathf.Max(minimunScale, map.zoomLevel);
			myRectTransform.localScale = new Vector3(localScale, localScale, 1);
			
			//sometime this is shity, sometimes is the mouse up the shity one
			myRectTransform.rect.Set (myRectTransform.rect.x, myRectTransform.rect.y, myRectTransform.rect.width * localScale, myRectTransform.rect.width * localScale);
		}

		if (!lockRotation)
		{
			// The texture has no target rotation of its own; it only follows the map's rotation of
			// a zero vector.
			myRectTransform.localEulerAngles = map.TransformRotation(Vector3.zero);
		}
		
		// lockPosition resets rotation rather than position, and it runs after the rotation step
		// so it overrides it.
		if(lockPosition)
		{
			myRectTransform.localEulerAngles = Vector3.zero;
		}

		myRectTransform.localPosition = new Vector3(newPos.x, newPos.y, 0);
	}
}
