using UnityEngine;
using System;

/// <summary>
/// Serialized as JSON to player preferences; renaming fields loses saved values.
/// </summary>
[Serializable]
public class ScoreGymkhanaChallengeInfo
{
	public float totalPoints;		// total points of score
	public float partialPoints;		// partial points by touch up
	public float multiplier;		// multiplier

	//scores
	public float driftScore;		// drift points
	public float speedScore;		// speed points (nitro)
	public float jumpScore;			// jump points
	public float scratchScore;		// scratch points
	public float destroyScore;		// destroy points
	public float barrelRollScore;	// barrel roll points
	
	public bool completed;
}
