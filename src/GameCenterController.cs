/*
 * Implements the social contract using the GameCenterManager wrapper together with Unity's Social
 * API. Player identity and login go through Social.localUser, while the UI, score and achievement
 * calls go to GameCenterManager. Login logs the authentication result, shows a native popup in
 * debug builds, and then passes the bool on to the caller. Each score report routes its result to
 * a handler that, on success, shows the player's all-time global score and rank. While the
 * component is enabled it also listens for GameCenterManager's auth-finished event, but only logs
 * that event and shows a popup for it.
 */
using System;
using UnityEngine;
public class GameCenterController : AxesSocial
{
    string TAG = "GameCenterController";
    public override bool PlayerLoged()
    {
        // A player counts as logged in when a local user exists and its id is non-empty. PlayerId
        // depends on this check and returns an empty string otherwise.
        return Social.localUser != null && Social.localUser.id != string.Empty;
    }
    public override string PlayerId()
    {
        return !PlayerLoged() ? string.Empty : Social.localUser.id;
    }
    public override void InitializePlatform()
    {
        Logger.Log(TAG, "InitializePlatform ");
        GameCenterManager.Init();
    }

    public override void AddProgress(string achievementID, float progress)
    {
        Logger.Log(TAG, "AddProgress " + achievementID + ", progres: " + progress);
        throw new NotImplementedException();
    }

    public override void ShowAchievementsUI()
    {
        Logger.Log(TAG, "ShowAchievementsUI ");
        GameCenterManager.ShowAchievements();
    }
    public override void UnlockAchievement(string achievementID)
    {
        Logger.Log(TAG, "ShowAchievementsUI: " + achievementID);
        throw new NotImplementedException();
    }
    public override void ShowLeaderboardUI(string leaderboardId)
    {
        Logger.Log(TAG, "ShowLeaderboardUI: " + leaderboardId);
        GameCenterManager.ShowLeaderboard(leaderboardId);
    }
    public override void ShowLeaderboardUI()
    {
        Logger.Log(TAG, "ShowLeaderboardUI");
        GameCenterManager.ShowLeaderboards();
    }

    /// <summary>
    /// Keeps a single subscription however often it is called, so one result runs OnScoreSubmited once.
    /// </summary>
    public override void ReportScore(long score, string leaderboardId)
    {
        GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
        GameCenterManager.OnScoreSubmitted += OnScoreSubmited;
        GameCenterManager.ReportScore(score, leaderboardId);
    }

    public override void SubmitAchievement(float progress, string achievementId)
    {
        Logger.Log(TAG, "Progreso actual: " + GameCenterManager.GetAchievementProgress(achievementId));
        // The progress passed in is added to the value Game Center already holds. For example, a
        // stored 30 plus a progress of 10 submits 40. A total of 100 or more also shows a
        // completion notification.
        float currentProgress = GameCenterManager.GetAchievementProgress(achievementId) + progress;
        Logger.Log(TAG, "Progreso nuevo: " + currentProgress);
        GameCenterManager.SubmitAchievement(currentProgress, achievementId);
        if (currentProgress >= 100) {
            GameCenterManager.ShowGmaeKitNotification("Logro completado!", "Enhorabuena, has completado el logro" + achievementId);   
        }
    }

    void OnScoreSubmited(GK_LeaderboardResult result)
    {
        if (result.IsSucceeded)
        {
            // Reads the current player's own entry from the leaderboard carried in the result,
            // limited to all time and the global collection.
            GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
            IOSNativePopUpManager.showMessage("Leaderboard: " + score.LongScore, "Score: " + score.LongScore + "\nRank: " + score.Rank);
        }
    }

    public override void Login(System.Action<bool> loginResultCallback)
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Logger.Log(TAG, "Social Player Authed ");
                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player Authed");
                }
            }
            else
            {
                Logger.Log(TAG, "Social Player authentication failed ");
                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player authentication failed");
                }
            }
            // The callback is optional; with null, authentication and logging still happen.
            if (loginResultCallback != null)
            {
                loginResultCallback(success);
            }
        });
    }

    public override void SignOut()
    {

    }

    void OnEnable()
    {
        //Suscribe for events
        GameCenterManager.OnAuthFinished += HandleOnAuthFinished;
    }
    //Remove all event handlers
    void OnDisable()
    {
        GameCenterManager.OnAuthFinished -= HandleOnAuthFinished;
    }

    /// <summary>
    /// This handler reacts to GameCenterManager's own auth event, which is separate from the
    /// Social.localUser path used by Login. It only reports the outcome and never calls a login
    /// callback.
    /// </summary>
    void HandleOnAuthFinished(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Logger.Log(TAG, "Player Authed");
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player Authed");
            }
        }
        else
        {
            Logger.Log(TAG, "Player authentication failed: " + result.Error);
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
            }
        }
    }
}
