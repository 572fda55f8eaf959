using UnityEngine;
using System.Collections;

/// <summary>
/// This class has the information of the active streaming zone in the scene
/// </summary>


public class DRATAVIOStreamer : MonoBehaviour
{
	public string streamingLayerName = string.Empty;
	public float bubbleRadius = 25.0f;
	public int visibilityRays = 3;
	public float rayMaxDistance = 200f;
	public int hitsBuffer = 10;

	public Transform bubbleCenter;

	RaycastHit[] hits;
	DRATAVIOStreamingZone[] zones;

	Vector3 actualDirection = Vector3.zero;
	Vector3 actualForward = Vector3.zero;
	Vector3 actualRight = Vector3.zero;
	Vector3 actualOrigin = Vector3.zero;

	System.Collections.Hashtable zonePositions;

	int playerLayer;
	int streamingLayer;

	bool[] actualActiveZones;

	object zoneIndex;
	
	// Use this for initialization
	void Start () 
	{
		// This turns the layer index into a bit mask, because the raycasts below filter by mask
		// rather than by index.
		streamingLayer = 1 << LayerMask.NameToLayer (streamingLayerName);

		//resources cache
		hits = new RaycastHit[hitsBuffer];
	}

    /// <summary>
    /// Load the streaming zone
    /// </summary>
	void LoadStreamingZones ()
	{
		zones = (DRATAVIOStreamingZone[])FindObjectsOfType (typeof(DRATAVIOStreamingZone));
		actualActiveZones = new bool[zones.Length];
		zonePositions = new System.Collections.Hashtable ();

		for (int i = 0; i < zones.Length; i++) 
		{
			actualActiveZones[i] = false;
			// Zones are keyed by their collider bounds centre, so two zones with the same centre
			// make Add throw a duplicate key exception.
			zonePositions.Add (zones [i].GetComponent<Collider> ().bounds.center, i);
		}
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		// Zones are gathered lazily on the first LateUpdate, and again whenever the scene had
		// none.
		if (zones == null || zones.Length <= 0) 
		{
			LoadStreamingZones ();
		}

		CheckDirections ();
		CheckBubble ();
		ProcessZones ();
	}

	/// <summary>
	/// Shoot raycasts to detect zones that should be streamed
	/// </summary>
	void CheckDirections ()
	{
		int currentSign = -1;
		float increment = 1f / visibilityRays;
		float initialAngle = 0.0f;
		
		actualOrigin = bubbleCenter.position;
		
		// The origin and axes are flattened onto the ground plane, so the rays stay horizontal
		// whatever the player's pitch.
		actualOrigin = new Vector3 (actualOrigin.x, 0f, actualOrigin.z);
		actualForward = bubbleCenter.forward;
		actualForward = new Vector3 (actualForward.x, 0f, actualForward.z);
		
		//this exagerates a little bit the horizontal range of the vision
		actualRight = bubbleCenter.right * 1.2f;
		actualRight = new Vector3 (actualRight.x, 0f, actualRight.z);
		
		//make sure this matches the reading colliders
		for (int k = 1; k<=visibilityRays; k++)
		{
			currentSign *= -1;		    
			// The rays fan out in pairs, one to each side. With 3 rays the offsets are 0, -1/3 and
			// +1/3 of the scaled right vector.
			initialAngle = currentSign * Mathf.FloorToInt(k * 0.5f) * increment;
			
			actualDirection = actualForward + initialAngle * actualRight;
			
			//read all the colliders that this raycast has hit and process the by changing the flag that indicates that it should be drawn
			ExploreHits(Physics.RaycastNonAlloc (actualOrigin, actualDirection, hits, rayMaxDistance, streamingLayer));
		}
	}

	/// <summary>
	/// Shoot circle collider to detect zones that should be streamed
	/// </summary>
	void CheckBubble ()
	{
		// This is a near-zero-length sphere cast, so in effect it is an overlap test around the
		// bubble centre.
		ExploreHits (Physics.SphereCastNonAlloc (bubbleCenter.position, bubbleRadius, Vector3.up, hits, 0.001f, streamingLayer));
	}

	/// <summary>
	/// There are hits in zone innitailized in false for changing to true
	/// </summary>
	/// <param name="successfulHits">Successful hits.</param>
	void ExploreHits (int successfulHits)
	{
		for (int i = 0; i < successfulHits; i++) 
		{
			// The hit collider is matched back to its zone through its bounds centre. Colliders
			// whose centre differs from the cached one are not found.
			zoneIndex = zonePositions[hits[i].collider.bounds.center];
			
			if (zoneIndex != null)
			{
				actualActiveZones[(int)zoneIndex] = true;
			}
		}
		
		zoneIndex = null;
	}

	/// <summary>
	/// Loads and unloads the corresponding zones. A zone is loaded when the number of boolean activations is greater than 0
	/// </summary>
	void ProcessZones ()
	{
		// Low priority keeps asynchronous loading from stealing frame time during play.
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		if (zones.Length <= 0) 
		{
			return;
		}
		
		DRATAVIOStreamingZone actualZone;
		
		for (int i = 0; i < zones.Length; i++) 
		{
			actualZone = zones[i];
			
			//if the zone is inactive and it should be active
			if (!actualActiveZones[i]) 
			{
				actualZone.UnloadZone ();
			}
			else 
			{
				actualZone.LoadZone ();
			}

			// The flags are cleared after each pass, so a zone stays loaded only while some ray or
			// the bubble hits it every frame.
			actualActiveZones [i] = false;
		}
	}

}
