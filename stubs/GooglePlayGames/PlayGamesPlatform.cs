// Stand-in for the Google Play Games plugin: sign-in as env GAME_PLAYER_ID (fails when unset); saved games, achievements and leaderboards in files under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; internal set; } = "";
        public string userName => id;
        public bool authenticated => id != "";
        /// <summary>
        /// Made up from the player id; the plugin reports the signed-in account's own address
        /// instead.
        /// </summary>
        public string Email => id == "" ? "" : id + "@players.local";
        public void Authenticate(Action<bool> callback) => PlayGamesPlatform.Instance.Authenticate(callback);
    }

    // Activate() makes it Social.Active, so Social.ReportScore / ReportProgress land here too.
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public ILocalUser localUser => user;
        public ISavedGameClient SavedGame { get; } = new SavedGameClient();

        public static void InitializeInstance(PlayGamesClientConfiguration config) => Debug.Log("GooglePlayGames: InitializeInstance savedGames=" + config.IsSavedGamesEnabled);
        public static PlayGamesPlatform Activate() { Debug.Log("GooglePlayGames: Activate"); Social.Active = Instance; return Instance; }

        public bool IsAuthenticated() => user.authenticated;

        /// <summary>
        /// The callback runs before this returns and nothing is shown, whereas the plugin answers
        /// later, after its sign-in flow.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            user.id = Environment.GetEnvironmentVariable("GAME_PLAYER_ID") ?? "";
            Debug.Log("GooglePlayGames: Authenticate -> " + (IsAuthenticated() ? "signed in as " + user.id : "failed (GAME_PLAYER_ID unset)"));
            callback?.Invoke(IsAuthenticated());
        }

        public void Authenticate(ILocalUser localUser, Action<bool> callback) => Authenticate(callback);
        public void SignOut() { Debug.Log("GooglePlayGames: SignOut " + user.id); user.id = ""; }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback) => Record("achievements", "ReportProgress", achievementId, progress, false, callback);
        public void ReportScore(long score, string leaderboardId, Action<bool> callback) => Record("leaderboards", "ReportScore", leaderboardId, score, false, callback);
        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback) => Record("achievements", "IncrementAchievement", achievementId, steps, true, callback);
        /// <summary>
        /// Only logs; no achievements screen opens, and the same holds for the leaderboard screens
        /// below.
        /// </summary>
        public void ShowAchievementsUI() => Debug.Log("GooglePlayGames: ShowAchievementsUI");

        // Keeps the best value (or adds it, for increments) in <file>.json of the signed-in player; fails when nobody is signed in.
        void Record(string file, string call, string id, double value, bool add, Action<bool> callback)
        {
            bool ok = IsAuthenticated();
            // Scores always keep the larger value, while Play Games leaderboards can also be set
            // to rank lower scores first.
            if (ok) { var d = Load(file); d[id] = add ? d.GetValueOrDefault(id) + value : Math.Max(d.GetValueOrDefault(id, double.MinValue), value); Save(file, d); }
            Debug.Log("GooglePlayGames: " + call + " " + id + " " + value + " -> " + ok);
            callback?.Invoke(ok);
        }

        public void ShowLeaderboardUI() => Debug.Log("GooglePlayGames: ShowLeaderboardUI");
        public void ShowLeaderboardUI(string leaderboardId) => Debug.Log("GooglePlayGames: ShowLeaderboardUI " + leaderboardId);

        // The signed-in player's folder: persistentDataPath/GooglePlayGames/<player id>/.
        internal static string Dir => Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "GooglePlayGames", Instance.user.id)).FullName;
        static string JsonPath(string name) => Path.Combine(Dir, name + ".json");
        static Dictionary<string, double> Load(string name) => File.Exists(JsonPath(name)) ? JsonConvert.DeserializeObject<Dictionary<string, double>>(File.ReadAllText(JsonPath(name))) : new Dictionary<string, double>();
        static void Save(string name, Dictionary<string, double> values) => File.WriteAllText(JsonPath(name), JsonConvert.SerializeObject(values));
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public struct PlayGamesClientConfiguration
    {
        public bool IsSavedGamesEnabled;
        public class Builder
        {
            bool savedGames;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { IsSavedGamesEnabled = savedGames };
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
        DateTime LastModifiedTimestamp { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription;
        public struct Builder
        {
            string description;
            public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate { UpdatedDescription = description };
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void Delete(ISavedGameMetadata metadata);
    }

    // A snapshot is the file persistentDataPath/GooglePlayGames/<player id>/<name>.sav; its write time is LastModifiedTimestamp (UTC).
    class SavedGameClient : ISavedGameClient
    {
        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public string Path => System.IO.Path.Combine(PlayGamesPlatform.Dir, Filename + ".sav");
            public DateTime LastModifiedTimestamp => File.Exists(Path) ? File.GetLastWriteTimeUtc(Path) : DateTime.MinValue;
            /// <summary>
            /// Always zero, and nothing here records played time, so strategies that compare played
            /// time have nothing to go on.
            /// </summary>
            public TimeSpan TotalTimePlayed => TimeSpan.Zero;
            public override string ToString() => Filename;
        }

        static SavedGameRequestStatus Status(string call, string name)
        {
            var s = PlayGamesPlatform.Instance.IsAuthenticated() ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
            Debug.Log("GooglePlayGames: " + call + " " + name + " -> " + s);
            return s;
        }

        /// <summary>
        /// The data source and conflict strategy are ignored; each name maps to a single file, so
        /// no conflict ever arises.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var s = Status("Open", filename);
            callback(s, s == SavedGameRequestStatus.Success ? new Metadata { Filename = filename } : null);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            var m = (Metadata)metadata;
            var s = Status("Read", m.Filename);
            completedCallback(s, s == SavedGameRequestStatus.Success && File.Exists(m.Path) ? File.ReadAllBytes(m.Path) : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var m = (Metadata)metadata;
            var s = Status("Commit (" + updateForMetadata.UpdatedDescription + ")", m.Filename);
            // Only the data is written; the description is logged but not kept, unlike the
            // service, which stores it with the snapshot.
            if (s == SavedGameRequestStatus.Success) File.WriteAllBytes(m.Path, updatedBinaryData);
            callback(s, m);
        }

        public void Delete(ISavedGameMetadata metadata)
        {
            var m = (Metadata)metadata;
            if (Status("Delete", m.Filename) == SavedGameRequestStatus.Success) File.Delete(m.Path);
        }
    }
}
