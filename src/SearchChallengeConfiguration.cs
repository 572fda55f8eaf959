/*
 * Holds point weights for search hits and traps, both set to 1.
 */
using UnityEngine;

[System.Serializable]
public class SearchChallengeConfiguration
{
    public const float pointsPerHit = 1f;
    public const float pointsLostPerTrap = 1f;
}
