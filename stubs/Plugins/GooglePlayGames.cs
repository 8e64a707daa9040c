// Stands in for the Google Play Games plugin (GooglePlayGames): sign-in always succeeds; saved games
// are files under Application.persistentDataPath/SavedGames that keep the committed bytes (a test may
// make the next opens fail); achievements and scores are recorded in memory and printed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly LocalUser user = new LocalUser();
        readonly SavedGameClient savedGames = new SavedGameClient();
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static bool DebugLogEnabled { get; set; }

        // A test's switch: the next this many saved-game opens fail as with no connection, answering
        // TimeoutError and no game.
        public static int SavedGameFailures { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        // The first configuration makes the platform; later calls keep it (and its sign-in).
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance != null) return;
            instance = new PlayGamesPlatform();
            Debug.Log("PlayGames: configured (" + configuration + ")");
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public ISavedGameClient SavedGame { get { return savedGames; } }

        /// <summary>
        /// Callbacks here run before the method returns and always report true; the real plugin
        /// answers later, once the server replies, and can report false.
        /// </summary>
        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            Achievement a = Find(id);
            a.incremental = true;
            a.steps += steps;
            a.lastModified = DateTime.Now;
            Debug.Log("PlayGames: achievement " + id + " +" + steps + " steps (now " + a.steps + ")");
            if (callback != null) callback(true);
        }

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            Achievement a = Find(id);
            a.progress = Math.Max(a.progress, progress);
            a.lastModified = DateTime.Now;
            Debug.Log("PlayGames: achievement " + id + " progress " + progress);
            if (callback != null) callback(true);
        }

        /// <summary>
        /// An unknown id gets a new empty record in this stub, whereas the real GetAchievement
        /// gives null for an id it has not loaded.
        /// </summary>
        public Achievement GetAchievement(string id)
        {
            return Find(id);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
            Debug.Log("PlayGames: score " + score + " posted to leaderboard " + board);
            if (callback != null) callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGames: achievements UI (" + achievements.Count + " recorded)");
            foreach (Achievement a in achievements.Values) Debug.Log("PlayGames:   " + a);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("PlayGames: leaderboard UI (" + scores.Count + " boards)");
            foreach (KeyValuePair<string, long> s in scores) Debug.Log("PlayGames:   " + s.Key + " best " + s.Value);
        }

        Achievement Find(string id)
        {
            Achievement a;
            if (!achievements.TryGetValue(id, out a))
            {
                a = new Achievement(id);
                achievements[id] = a;
            }
            return a;
        }

        class LocalUser : ILocalUser
        {
            bool signedIn;

            /// <summary>
            /// Sign-in succeeds at once with no prompt, unlike the real plugin, which runs the
            /// Google sign-in flow and reports false when the player cancels or has no connection.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                if (!signedIn) Debug.Log("PlayGames: signed in");
                signedIn = true;
                if (callback != null) callback(true);
            }
        }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            if (PlayGamesPlatform.DebugLogEnabled) Debug.Log("PlayGames debug: " + msg);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork }

    public class PlayGamesClientConfiguration
    {
        bool savedGames, cloudSave;

        public override string ToString()
        {
            return "saved games " + (savedGames ? "on" : "off") + ", cloud save " + (cloudSave ? "on" : "off");
        }

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

            public Builder EnableSavedGames()
            {
                config.savedGames = true;
                return this;
            }

            public Builder EnableDeprecatedCloudSave()
            {
                config.cloudSave = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return config;
            }
        }
    }

    // What the platform has recorded for one achievement. Incremental ones count steps; their
    // total is set in the Play console, so only a reported 100 percent counts as unlocked here.
    public class Achievement
    {
        internal readonly string id;
        internal bool incremental;
        internal int steps;
        internal double progress;
        internal DateTime lastModified;

        internal Achievement(string id)
        {
            this.id = id;
        }

        public override string ToString()
        {
            return "Id=" + id + ", Incremental=" + incremental + ", CurrentSteps=" + steps + ", Progress=" + progress
                + ", LastModified=" + lastModified.ToString("yyyy-MM-dd HH:mm:ss") + ", Unlocked=" + (progress >= 100);
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, TimeoutError }

    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    public class SavedGameMetadataUpdate
    {
        internal TimeSpan playedTime;
        internal string description;

        public class Builder
        {
            readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();

            public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
            {
                update.playedTime = playedTime;
                return this;
            }

            public Builder WithUpdatedDescription(string description)
            {
                update.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return update;
            }
        }
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        internal readonly string filename;

        internal SavedGameMetadata(string filename)
        {
            this.filename = filename;
        }
    }

    // One file per saved game, read from and written to at call time; a game never committed
    // reads back as no bytes. Callbacks are answered at once.
    class SavedGameClient : ISavedGameClient
    {
        static string PathOf(ISavedGameMetadata metadata)
        {
            return Path.Combine(Application.persistentDataPath, "SavedGames", ((SavedGameMetadata)metadata).filename);
        }

        /// <summary>
        /// The data source and the conflict strategy are ignored; with one local file per game
        /// there is never a conflict to resolve.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (PlayGamesPlatform.SavedGameFailures > 0)
            {
                PlayGamesPlatform.SavedGameFailures--;
                Debug.Log("PlayGames: saved game " + filename + " not opened, no connection");
                callback(SavedGameRequestStatus.TimeoutError, null);
                return;
            }
            Debug.Log("PlayGames: saved game " + filename + " opened");
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            string path = PathOf(metadata);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, updatedBinaryData);
            Debug.Log("PlayGames: saved game " + ((SavedGameMetadata)metadata).filename + " committed, " + updatedBinaryData.Length
                + " bytes, played " + updateForMetadata.playedTime + ", \"" + updateForMetadata.description + "\"");
            callback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            string path = PathOf(metadata);
            byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            Debug.Log("PlayGames: saved game " + ((SavedGameMetadata)metadata).filename + " read, " + data.Length + " bytes");
            completedCallback(SavedGameRequestStatus.Success, data);
        }
    }
}
