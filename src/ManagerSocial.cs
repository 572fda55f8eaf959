/*
 * Singleton front end for social services. When enabled, it adds a GooglePlayController to its own
 * GameObject and forwards achievement, leaderboard and score calls to it. Login uses the isLogin
 * flag to refuse overlapping attempts. When an attempt completes, it compares the signed-in player
 * with the Google Play id saved in ManagerPlayerPrefs and either fetches cloud data or shows a
 * conflict dialog. Persistent flags, such as first-visit markers and whether the user declined an
 * automatic sign-in, are bool prefs whose keys are prefixed with the app's bundle identifier.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ManagerSocial : Singleton<ManagerSocial>
{
    AxesSocial socialPlatform;
    Action<bool> loginResultCallback;
    bool isLogin = false;
    bool isAskingInitGame = false;
    string TAG = "ManagerSocial";

    /// <summary>
    /// Each key is the bundle identifier followed by a fixed suffix. The properties below read
    /// these keys through ManagerPlayerPrefs with a default of false.
    /// </summary>
    string KEY_FIRST_TIME_MAP { get { return Application.bundleIdentifier + ".keyFirstTimeMap"; } }
    string KEY_FIRST_TIME_CAR_STORE { get { return Application.bundleIdentifier + ".keyFirstFastTravel"; } }
    string KEY_TUTORIAL_COMPLETED { get { return Application.bundleIdentifier + ".keyTutorialCompleted"; } }
    string KEY_LOGIN_GOOGLE_PLAY_SERVICES { get { return Application.bundleIdentifier + ".keyLoginPlayServices"; } }

    public bool firstTimeMap
    {
        get
        {
            return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_MAP, false);
        }
        set
        {
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_MAP, value);
        }
    }
    public bool firstTimeCarStore
    {
        get
        {
            return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_CAR_STORE, false);
        }
        set
        {
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_CAR_STORE, value);
        }
    }
    public bool tutorialCompleted
    {
        get
        {
            return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_TUTORIAL_COMPLETED, false);
        }
        set
        {
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_TUTORIAL_COMPLETED, value);
        }
    }
    /// <summary>
    /// Set when a sign-in attempt made at game start fails. While it is true, Login ignores
    /// start-of-game prompts, and only a manual login can clear it.
    /// </summary>
    public bool userCanceledLogin
    {
        get
        {
            return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES, false);
        }
        set
        {
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES, value);
        }
    }

    void OnEnable()
    {
        // The controller is added as a component of this GameObject so that OnDisable can find it
        // and destroy it. The platform is initialized immediately after it is added.
        socialPlatform = gameObject.AddComponent<GooglePlayController>();
        socialPlatform.InitializePlatform();
    }

    void OnDisable()
    {
        Destroy(gameObject.GetComponent<GooglePlayController>());
    }

    public void UnlockAchievement(string achivementID)
    {
        socialPlatform.UnlockAchievement(achivementID);
    }
    public string PlayerId()
    {
        return socialPlatform.PlayerId();
    }
    /// <summary>
    /// Stops early when a start-of-game prompt was declined earlier. While an attempt is already
    /// running, it also returns and keeps no reference to the new callback, so only the first
    /// caller hears the result.
    /// </summary>
    public void Login(Action<bool> loginResultCallback, bool isAskingInitGame = false)
    {
        this.isAskingInitGame = isAskingInitGame;
        if (userCanceledLogin)
        {
            // Si el usuario cancelo el inicio de sesion no se le pedira preguntar para el login. Solo lo podra iniciar manualmente.
            if (isAskingInitGame)
            {
                Logger.Log(TAG, "El usuario cancelo el inicio de sesion en google y no se le pedira");
                return;
            }
        }

        Logger.Log(TAG, "Trying login: " + isLogin);
        if (!isLogin)
        {
            isLogin = true;
            this.loginResultCallback = loginResultCallback;
            socialPlatform.Login((bool succes) => { ActionLogin(succes); });
            return;
        }
        Logger.Log(TAG, "Yet try loging ");
    }

    /// <summary>
    /// The caller's callback runs before any prefs work. On success, if no Google Play id is saved
    /// or the saved id matches this player, data reading is enabled, the id is stored and cloud
    /// data is downloaded. A different saved id instead opens the user-conflict dialog.
    /// </summary>
    void ActionLogin(bool succes)
    {
        if (loginResultCallback != null)
        loginResultCallback(succes);
        if (succes)
        {
            string idGooglePlayGuardada = Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay;
            if (idGooglePlayGuardada == string.Empty || idGooglePlayGuardada == PlayerId())
            {
                Logger.Log(TAG, "Download cloud after success login: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.canReadData = true;
                Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay = PlayerId();
                Singleton<ManagerPlayerPrefs>.instance.GetCloud();
                
            }
            else
            {
                Logger.Log(TAG, "ShowConflictDifferentUser local: " + Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay + " google: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.ShowConflictDifferentUser(null);
            }
            userCanceledLogin = false;
        }
        else
        {
            // On failure with no saved id, data reading is disabled and the login-canceled screen
            // is shown. In both failure branches, an attempt made at game start sets the decline
            // flag.
            if (Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay == string.Empty)
            {
                Logger.Log(TAG, "Couldn't login user ");
                Singleton<ManagerPlayerPrefs>.instance.canReadData = false;
                Singleton<ManagerPlayerPrefs>.instance.ShowLoginCanceled();
                if (isAskingInitGame)
                {
                    userCanceledLogin = true;
                }
            }
            else if (isAskingInitGame)
            {
                userCanceledLogin = true;
            }
        }
        // Resetting the flag last lets the next Login call start a fresh attempt.
        isLogin = false;
    }

    public bool IsPlayerLoged()
    {
        // Decides whether a player is logged in from a non-empty player id rather than calling the
        // platform's PlayerLoged.
        return socialPlatform.PlayerId() != string.Empty;
    }
    public void ShowAchievementsUI()
    {
        socialPlatform.ShowAchievementsUI();
    }
    public void AddProgress(string achievementID, float progress)
    {
        socialPlatform.AddProgress(achievementID, progress);
    }
    public void ShowLeaderboardUI(string leaderboardId)
    {
        socialPlatform.ShowLeaderboardUI(leaderboardId);
    }
    public void ShowLeaderboardUI()
    {
        socialPlatform.ShowLeaderboardUI();
    }
    public void ReportScrore(long score, string leaderboardId)
    {
        socialPlatform.ReportScore(score, leaderboardId);
    }
    public void SubmitAchievement(float progress, string achievementId)
    {
        socialPlatform.SubmitAchievement(progress, achievementId);
    }

    #region TESTING
    public void ShowLeaderboard1()
    {
        ShowLeaderboardUI("leaderboard1");
    }
    public void ReportScoreToLeaderboard1()
    {
        ReportScrore(60, "leaderboard1");
    }
    public void SubmitAchievement1()
    {
        SubmitAchievement(10, "achievement_1"); 
    }
    public void GoToAdsScene()
    {
        SceneManager.LoadScene(1);
    }
    #endregion
}
