/*
 * Serializable result of a radar run: total time, average speed, completion flag and one
 * RadarCheckpointValue per point. Each checkpoint holds a name, a split time and the recorded
 * speed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ScoreRadarChallengeInfo
{
	public bool completed;
	public float time;
    public List<RadarCheckpointValue> checkpoints;
	public float averageSpeed;
}

[Serializable]
public class RadarCheckpointValue
{
	public string radarCheckpointname;
	public float partialtime;
	public float speedMark;
}
