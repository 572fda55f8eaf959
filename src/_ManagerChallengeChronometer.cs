/*
 * Holds available challenges as parallel serializable arrays of challenge ids and car ids, and
 * builds a lookup dictionary from them on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class _ManagerChallengeChronometer
{
    public Dictionary<string, int> _availablesChallenges = new Dictionary<string, int>();

    public string[] challengeIds = new string[0];
    public int[] carIds = new int[0];

    public Dictionary<string,int> availablesChallenges
    {
        get {
            // Rebuilt whenever it is null or empty. Null ids are skipped, a duplicate id makes Add
            // throw, and carIds must be at least as long as challengeIds.
            if (_availablesChallenges == null || _availablesChallenges.Count == 0)
            {
                _availablesChallenges = new Dictionary<string, int>();
                for (int i = 0, Leg = challengeIds.Length; i < Leg; i++)
                {
                    if (challengeIds[i] != null)
                    {
                        _availablesChallenges.Add(challengeIds[i], carIds[i]);
                    }
                }
            }

            return _availablesChallenges; }
    }

    /// <summary>
    /// Leaves arrays of null ids and zero car ids, so the dictionary stays empty until ids are
    /// filled in.
    /// </summary>
    public void Clear(int sizeChallenge)
    {
        _availablesChallenges.Clear();
        challengeIds = new string[sizeChallenge];
        carIds = new int[sizeChallenge];
    }
}
