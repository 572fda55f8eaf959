/*
 * Defines the platform-neutral contract for social services: sign-in, player identity,
 * achievements, leaderboards and score reporting. A concrete MonoBehaviour subclass implements it
 * for one platform, so callers can hold only the base type.
 */
using System;
using UnityEngine;

public abstract class AxesSocial : MonoBehaviour
{
    public abstract void InitializePlatform();
    public abstract void Login(Action<bool> loginResultCallback);
    public abstract void SignOut();
    public abstract bool PlayerLoged();
    public abstract string PlayerId();
    public abstract void UnlockAchievement(string achievementID);
    public abstract void AddProgress(string achievementID, float progress);
    public abstract void ShowAchievementsUI();
    public abstract void ShowLeaderboardUI(string leaderboardId);
    public abstract void ShowLeaderboardUI();
    public abstract void ReportScore(long score, string leaderboardId);
    public abstract void SubmitAchievement(float progress, string achievementId);
}
