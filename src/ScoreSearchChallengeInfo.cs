/*
 * Serializable search result: total points, their positive and negative parts, hit counts of each
 * kind and a completion flag.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreSearchChallengeInfo
{
	public bool completed;
	public float points;
	public float positivePoints;
	public float negativePoints;
	public int positiveHits;
	public int negativeHits;
}
