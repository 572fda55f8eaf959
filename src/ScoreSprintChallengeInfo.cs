/*
 * Serializable sprint result: completion flag, total time, points and checkpoints, each with a
 * name and split time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ScoreSprintChallengeInfo
{
	public bool completed;
	public float time;
    public List<CheckpointValue> checkpoints;
	public float points;
}
[Serializable]
public class CheckpointValue
{
	public string checkpointname;
	public float partialtime;
}
