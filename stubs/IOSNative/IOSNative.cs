// Stand-in for the iOS Native plugin (Game Center, iCloud, native pop-ups): the player named by env GAME_PLAYER_ID, data in files under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ISN_Result
{
    public bool IsSucceeded { get; }
    public string Error { get; }
    public ISN_Result(bool success) { IsSucceeded = success; Error = success ? null : "no player signed in (GAME_PLAYER_ID unset)"; }

    // The local player's folder under persistentDataPath, or null when GAME_PLAYER_ID is unset.
    internal static string Dir(string service)
    {
        string id = Environment.GetEnvironmentVariable("GAME_PLAYER_ID");
        return string.IsNullOrEmpty(id) ? null : Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, service, id)).FullName;
    }
}

public enum GK_TimeSpan { TODAY, WEEK, ALL_TIME }
public enum GK_CollectionType { GLOBAL, FRIENDS }

public class GK_Score
{
    public long LongScore;
    public int Rank;
}

public class GK_Leaderboard
{
    public string Id;
    /// <summary>
    /// Rank is always 1, and GetCurrentPlayerScore ignores the time span and collection, whereas
    /// Game Center ranks the player within the chosen scope.
    /// </summary>
    public GK_Score Score = new GK_Score { Rank = 1 };
    public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection) => Score;
}

public class GK_LeaderboardResult : ISN_Result
{
    public GK_Leaderboard Leaderboard { get; }
    public GK_LeaderboardResult(GK_Leaderboard leaderboard, bool success) : base(success) { Leaderboard = leaderboard; }
}

// Game Center: leaderboards keep each player's best score, achievements their percent, in JSON files under persistentDataPath/GameCenter/<player>/.
public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<GK_LeaderboardResult> OnScoreSubmitted;

    // The file <name> in the signed-in player's folder, or null when nobody is signed in.
    static string FilePath(string name) => GameCenterSocial.Instance.localUser.authenticated && ISN_Result.Dir("GameCenter") is string d ? Path.Combine(d, name) : null;
    static Dictionary<string, double> Load(string path) => path != null && File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, double>>(File.ReadAllText(path)) : new Dictionary<string, double>();
    static void Save(string path, Dictionary<string, double> values) => File.WriteAllText(path, JsonConvert.SerializeObject(values));

    // Signs the local player in and makes Game Center Social.Active, as on iOS.
    public static void Init()
    {
        Social.Active = GameCenterSocial.Instance;
        // OnAuthFinished is raised before Init returns, while Game Center answers later.
        GameCenterSocial.Instance.Authenticate(null, r => OnAuthFinished?.Invoke(new ISN_Result(r)));
    }

    public static void ReportScore(long score, string leaderboardId)
    {
        var board = new GK_Leaderboard { Id = leaderboardId };
        string path = FilePath("leaderboards.json");
        if (path != null)
        {
            var s = Load(path);
            // Always keeps the larger score, though Game Center leaderboards can also rank lower
            // scores first.
            s[leaderboardId] = Math.Max(s.GetValueOrDefault(leaderboardId, long.MinValue), score);
            Save(path, s);
            board.Score.LongScore = (long)s[leaderboardId];
        }
        Debug.Log("GameCenter: ReportScore " + leaderboardId + " " + score + " -> " + (path != null));
        OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(board, path != null));
    }

    public static float GetAchievementProgress(string achievementId) => (float)Load(FilePath("achievements.json")).GetValueOrDefault(achievementId);

    public static void SubmitAchievement(float percent, string achievementId)
    {
        string path = FilePath("achievements.json");
        Debug.Log("GameCenter: SubmitAchievement " + achievementId + " " + percent + "% -> " + (path != null));
        if (path == null) return;
        var a = Load(path);
        a[achievementId] = Math.Min(100, percent);
        Save(path, a);
    }

    /// <summary>
    /// These calls only log; no Game Center screen or banner appears.
    /// </summary>
    public static void ShowAchievements() => Debug.Log("GameCenter: ShowAchievements");
    public static void ShowLeaderboard(string leaderboardId) => Debug.Log("GameCenter: ShowLeaderboard " + leaderboardId);
    public static void ShowLeaderboards() => Debug.Log("GameCenter: ShowLeaderboards");
    public static void ShowGmaeKitNotification(string title, string message) => Debug.Log("GameCenter: notification " + title + ": " + message);
}

// Game Center behind UnityEngine.Social: the local player is GAME_PLAYER_ID; scores and achievements go to GameCenterManager.
class GameCenterSocial : ISocialPlatform
{
    public static readonly GameCenterSocial Instance = new GameCenterSocial();
    class User : ILocalUser
    {
        public string id { get; set; } = "";
        public string userName => id;
        public bool authenticated => id != "";
        public void Authenticate(Action<bool> callback) => Social.Active.Authenticate(this, callback);
    }
    readonly User user = new User();
    public ILocalUser localUser => user;

    public void Authenticate(ILocalUser localUser, Action<bool> callback)
    {
        user.id = Environment.GetEnvironmentVariable("GAME_PLAYER_ID") ?? "";
        Debug.Log("GameCenter: Authenticate -> " + (user.authenticated ? "signed in as " + user.id : "failed (GAME_PLAYER_ID unset)"));
        callback?.Invoke(user.authenticated);
    }
    public void ReportProgress(string achievementId, double progress, Action<bool> callback) { GameCenterManager.SubmitAchievement((float)progress, achievementId); callback?.Invoke(user.authenticated); }
    public void ReportScore(long score, string board, Action<bool> callback) { GameCenterManager.ReportScore(score, board); callback?.Invoke(user.authenticated); }
    public void ShowAchievementsUI() => GameCenterManager.ShowAchievements();
}

public class iCloudData
{
    public string key;
    public byte[] bytesValue;
    public bool IsEmpty => bytesValue == null || bytesValue.Length == 0;
    public iCloudData(string key, byte[] bytes) { this.key = key; bytesValue = bytes; }
}

// iCloud key-value store: each key is a file under persistentDataPath/iCloud/<player>/.
public class iCloudManager
{
    public static event Action<ISN_Result> OnCloudInitAction;
    public static event Action<iCloudData> OnCloudDataReceivedAction;
    public static iCloudManager Instance { get; } = new iCloudManager();

    static string FilePath(string key) => ISN_Result.Dir("iCloud") is string d ? Path.Combine(d, key) : null;

    public void init()
    {
        var r = new ISN_Result(ISN_Result.Dir("iCloud") != null);
        Debug.Log("iCloud: init -> " + r.IsSucceeded);
        OnCloudInitAction?.Invoke(r);
    }

    /// <summary>
    /// OnCloudDataReceivedAction is raised before this returns, while iCloud answers later.
    /// </summary>
    public void requestDataForKey(string key)
    {
        string p = FilePath(key);
        var data = new iCloudData(key, p != null && File.Exists(p) ? File.ReadAllBytes(p) : null);
        Debug.Log("iCloud: requestDataForKey " + key + " -> " + (data.IsEmpty ? "empty" : data.bytesValue.Length + " bytes"));
        OnCloudDataReceivedAction?.Invoke(data);
    }

    public void setData(string key, byte[] data)
    {
        string p = FilePath(key);
        Debug.Log("iCloud: setData " + key + " " + data.Length + " bytes -> " + (p != null));
        // Nothing is stored while GAME_PLAYER_ID is unset; iCloud storage itself does not need a
        // Game Center sign-in.
        if (p != null) File.WriteAllBytes(p, data);
    }
}

public static class IOSNativePopUpManager
{
    /// <summary>
    /// Only logs; no native alert appears.
    /// </summary>
    public static void showMessage(string title, string message) => Debug.Log("PopUp: " + title + ": " + message);
}
