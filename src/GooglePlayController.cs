/*
 * Implements the social contract with the Google Play Games plugin. Some calls go directly to
 * PlayGamesPlatform.Instance, and others go through Unity's Social API, which the plugin serves
 * once Activate has made it the active platform. InitializePlatform must therefore run before the
 * other calls, because it builds the client configuration and activates the platform.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class GooglePlayController : AxesSocial
{
    string TAG = "GooglePlayController";
    public override bool PlayerLoged()
    {
        return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
    }
    public override string PlayerId()
    {
        return !PlayerLoged() ? string.Empty : GooglePlayGames.PlayGamesPlatform.Instance.localUser.id;
    }
    public string PlayerEmail()
    {
        // Reads the email by casting Social.localUser to the Play Games local user type. This cast
        // only works once the Play Games platform is active.
        return !PlayerLoged() ? string.Empty : (Social.localUser as GooglePlayGames.PlayGamesLocalUser).Email;
    }
    public override void Login(Action<bool> loginResultCallback)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(loginResultCallback);
    }

    public override void SignOut()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    public override void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
    public override void AddProgress(string achievementID, float progress)
    {
        // The progress is truncated to whole steps, so 2.7 increments by 2. The callback ignores
        // whether the increment succeeded.
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(achievementID, (int)progress, (bool success) =>
        {
        });
    }
    public override void UnlockAchievement(string achievementID)
    {
        // A report of 100 percent unlocks the achievement. The achievements UI opens right after
        // the request is sent, without waiting for this callback.
        Social.ReportProgress(achievementID, 100.0f, (bool success) =>
        {
            // handle success or failure
            if (success)
            {
                Logger.Log(TAG, "UnlockAchievement!!!", Color.magenta);
            }
            else
            {
                Logger.Log(TAG, "Couldn't UnlockAchievement!!!", Color.red);
            }
        });
        ShowAchievementsUI();
    }
    public override void InitializePlatform()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = Debug.isDebugBuild;
        // Enables saved games in the client configuration. Plugin debug logging is switched on
        // only in debug builds.
        var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.Activate();
    }
    public override void ShowLeaderboardUI(string leaderboardId)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }
    public override void ShowLeaderboardUI()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }
    public override void ReportScore(long score, string leaderboardId)
    {
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
            });
    }
    public override void SubmitAchievement(float progress, string achievementId)
    {
        throw new NotImplementedException();
    }
}
