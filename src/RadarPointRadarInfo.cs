using UnityEngine;

/**
 * This class holds the information for the radar points in radar challenges
 */
public class RadarPointRadarInfo : MonoBehaviour 
{
	/// <summary>
	/// The order is used only for the checkpoint name; the pass order comes from the list in
	/// RadarChallenge.
	/// </summary>
	public int		radarPointOrder;	// order of the point in proper challenge (sincronized)
	public bool		finalRadar;			// is this the final radar

}
