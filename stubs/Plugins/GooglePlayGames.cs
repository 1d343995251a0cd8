// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): a sign-in
// service that is not here, so the player is never signed in and every call reports failure.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get; } = new SignedOutUser();

        /// <summary>
        /// Shows nothing here, unlike the real plug-in, which opens the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI() { }

        public void ShowAchievementsUI() { }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) => callback(new LeaderboardScoreData(leaderboardId));

        /// <summary>
        /// Always answers false and sends nothing, where the real plug-in reports the progress to
        /// Google Play Games.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);

        public void SignOut() { }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class LeaderboardScoreData
    {
        internal LeaderboardScoreData(string id)
        {
            Id = id;
        }

        public bool Valid => false;
        public string Id { get; }
        public UnityEngine.SocialPlatforms.IScore PlayerScore => null;
    }
}
