/*
 * Search settings: points needed to complete and the time allowed.
 */
using System;

[Serializable]
public class SearchConfigurationChallengeInfo
{
	public float minimunPoints;
	public float timeLimit;
}
