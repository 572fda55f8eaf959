/*
 * Tuning values for gymkhana challenges. Cool-down time, per-stunt point factors and
 * combo-multiplier limits are fixed constants; the time allowed and the minimum points are
 * per-instance serialized fields.
 */
using UnityEngine;
using System;

[Serializable]
public class GymkanaChallengeConfiguration 
{

	/// <summary>
	/// Const fields are not serialized, so Header and HideInInspector have no effect on them;
	/// changing them means editing code.
	/// </summary>
	[HideInInspector]
	[Header("Cool Down Timer")]
	public const float CoolDownTime = 4;
	
	[Header("Points Factor")]
	[HideInInspector]
	public const float DriftPointsFactor = 5;
	
	[HideInInspector]
	public const float AirPointsFactor = 250;

	[HideInInspector]
	public const float DestroyPointsFactor = 80;

	[HideInInspector]
	public const float ScratchPointsFactor = 50;

	[HideInInspector]
	public const float BarrelRollPointsFactor = 500;

	[Header("Points Combo Multiplier")]
	[HideInInspector]
	public const float multiplier = 1;

	[HideInInspector]
	public const float maxmultiplier = 10;


	[HideInInspector]
	public const float multiplierChangeIntervalInSeconds = 3;

	[HideInInspector]
	public const float multiplierIncrementPerInterval = 1;
	
	[Header("Challenge Objectives")]
	public float timeForTheChallenge;
	
	/// <summary>
	/// Points needed for the challenge to count as completed.
	/// </summary>
	public float minimunPoints; //minimun punctuation for the challenge	
	
}
