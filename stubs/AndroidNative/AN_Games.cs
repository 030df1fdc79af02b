// Stand-in for the Google Play Games clients (games, achievements, leaderboards) as the Android
// Native plug-in exposes them (SA.Android.GMS, SA.Android.GMS.Games). Nobody is ever signed in, so
// every request that answers through a callback fails there at once, and the rest are dropped.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;
using SA.Android.App;
using SA.Android.Content;

namespace SA.Android.GMS
{
    public class AN_LinkedObjectResult<T> : SA_Result
    {
        public T Data;

        public AN_LinkedObjectResult(SA_Error error) : base(error) { }
    }
}

namespace SA.Android.GMS.Games
{
    public class AN_ScoreSubmissionData { }

    public class AN_LeaderboardScore
    {
        public long RawScore;
        public string ScoreHolderDisplayName;
    }

    public class AN_LeaderboardScoreBuffer
    {
        public List<AN_LeaderboardScore> Scores = new List<AN_LeaderboardScore>();
    }

    public class AN_LeaderboardScores
    {
        public AN_LeaderboardScoreBuffer Scores = new AN_LeaderboardScoreBuffer();
    }

    public class AN_GamesClient
    {
        public void SetViewForPopups(AN_MainActivity activity) { }
        public void SetGravityForPopups(int gravity) { }
    }

    public class AN_AchievementsClient
    {
        public void Unlock(string achievementId) { }
        public void Reveal(string achievementId) { }

        public void GetAchievementsIntent(Action<AN_IntentResult> callback)
        {
            callback(new AN_IntentResult(AN_Games.NotSignedIn()));
        }
    }

    public class AN_LeaderboardsClient
    {
        public void SubmitScore(string leaderboardId, int score, string scoreTag) { }

        /// <summary>
        /// Here the score is never sent, and the callback always reports the sign-in failure; the
        /// plug-in's real client submits the score to Play Games and reports how that went.
        /// </summary>
        public void SubmitScoreImmediate(string leaderboardId, int score, string scoreTag, Action<AN_LinkedObjectResult<AN_ScoreSubmissionData>> callback)
        {
            callback(new AN_LinkedObjectResult<AN_ScoreSubmissionData>(AN_Games.NotSignedIn()));
        }

        public void GetLeaderboardIntent(string leaderboardId, Action<AN_IntentResult> callback)
        {
            callback(new AN_IntentResult(AN_Games.NotSignedIn()));
        }

        public void GetAllLeaderboardsIntent(Action<AN_IntentResult> callback)
        {
            callback(new AN_IntentResult(AN_Games.NotSignedIn()));
        }

        public void LoadTopScores(string leaderboardId, int maxResults, Action<AN_LinkedObjectResult<AN_LeaderboardScores>> callback)
        {
            callback(new AN_LinkedObjectResult<AN_LeaderboardScores>(AN_Games.NotSignedIn()));
        }
    }

    public static class AN_Games
    {
        public static AN_GamesClient GetGamesClient() { return new AN_GamesClient(); }
        public static AN_AchievementsClient GetAchievementsClient() { return new AN_AchievementsClient(); }
        public static AN_LeaderboardsClient GetLeaderboardsClient() { return new AN_LeaderboardsClient(); }

        // Google's status code for "the user must sign in" (SIGN_IN_REQUIRED).
        internal static SA_Error NotSignedIn()
        {
            return new SA_Error(4, "Sign in required");
        }
    }
}
