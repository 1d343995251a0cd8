// Stand-in for Unity's Social API (UnityEngine.SocialPlatforms): no sign-in service is here, so signing in
// always fails and nothing is reported.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Holds only localUser; Unity's ISocialPlatform also declares score, achievement and
    /// leaderboard methods, and its ILocalUser extends IUserProfile.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
        long value { get; }
    }

    // A player who is never signed in.
    public sealed class SignedOutUser : ILocalUser
    {
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback(false);
    }

    sealed class LocalPlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new SignedOutUser();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);

        public static void LoadAchievements(Action<IAchievement[]> callback) => callback(new IAchievement[0]);
    }
}
