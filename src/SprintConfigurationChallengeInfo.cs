/*
 * Sprint settings: time allowed and an enclosure flag, with no minimum score.
 */
using UnityEngine;
using System;

[Serializable]
public class SprintConfigurationChallengeInfo
{
	public float timeLimit;
    public bool enclosure;
}
