/*
 * Per-challenge radar settings: countdown length, the average speed needed to complete, and an
 * enclosure flag.
 */
using UnityEngine;
using System;

[Serializable]
public class RadarConfigurationChallengeInfo
{
	public float timeLimit;
	public float minimunAverageSpeed;
    public bool enclosure;
}
