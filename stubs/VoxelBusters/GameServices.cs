// Stand-in for VoxelBusters Native Plugins' game services (sign-in, achievements, leaderboards): not the real library.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME
    }

    public class Achievement
    {
        public string Identifier { get; private set; }

        public Achievement(string identifier)
        {
            Identifier = identifier;
        }
    }

    /// <summary>
    /// The device's player. Sign-in succeeds unless DenySignIn is set (the player declines).
    /// </summary>
    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }
        public bool DenySignIn { get; set; }

        public void Authenticate(Action<bool, string> onCompletion)
        {
            IsAuthenticated = !DenySignIn;
            onCompletion(IsAuthenticated, IsAuthenticated ? null : "The player cancelled sign-in.");
        }
    }

    /// <summary>
    /// Keeps reported achievements (in report order), the last score sent to each leaderboard and the
    /// last view shown. Reports and loads fail while the player is signed out.
    /// </summary>
    public class GameServices
    {
        public LocalUser LocalUser { get; private set; } = new LocalUser();
        public List<string> ReportedAchievements { get; private set; } = new List<string>();
        public Dictionary<string, long> Scores { get; private set; } = new Dictionary<string, long>();
        /// <summary>"Achievements" or the id of the leaderboard last shown; null before any.</summary>
        public string ShownView { get; private set; }

        const string NOT_SIGNED_IN = "The local player is not signed in.";

        public void LoadAchievements(Action<Achievement[], string> onCompletion)
        {
            if (LocalUser.IsAuthenticated == false)
            {
                onCompletion(null, NOT_SIGNED_IN);
                return;
            }
            onCompletion(ReportedAchievements.ConvertAll(id => new Achievement(id)).ToArray(), null);
        }

        public void ReportProgressWithID(string achievementID, double progress, Action<bool, string> onCompletion)
        {
            if (LocalUser.IsAuthenticated == false)
            {
                onCompletion(false, NOT_SIGNED_IN);
                return;
            }
            if (ReportedAchievements.Contains(achievementID) == false)
                ReportedAchievements.Add(achievementID);
            onCompletion(true, null);
        }

        public void ReportScoreWithGlobalID(string leaderboardGID, long value, Action<bool, string> onCompletion)
        {
            if (LocalUser.IsAuthenticated == false)
            {
                onCompletion(false, NOT_SIGNED_IN);
                return;
            }
            Scores[leaderboardGID] = value;
            onCompletion(true, null);
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            showView("Achievements", onCompletion);
        }

        public void ShowLeaderboardUIWithID(string leaderboardID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            showView(leaderboardID, onCompletion);
        }

        void showView(string view, Action<string> onCompletion)
        {
            if (LocalUser.IsAuthenticated == false)
            {
                onCompletion(NOT_SIGNED_IN);
                return;
            }
            ShownView = view;
            onCompletion(null);
        }
    }
}
