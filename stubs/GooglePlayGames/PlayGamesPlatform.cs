// Stands in for Google Play Games' PlayGamesPlatform: the social platform with one local player and
// leaderboards kept in memory (as the local platform), loaded ranked by time span.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        private static PlayGamesPlatform s_Instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new PlayGamesPlatform();
                }
                return s_Instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            DateTime since = DateTime.MinValue;
            if (timeSpan == LeaderboardTimeSpan.Daily)
            {
                since = DateTime.Now.AddDays(-1);
            }
            else if (timeSpan == LeaderboardTimeSpan.Weekly)
            {
                since = DateTime.Now.AddDays(-7);
            }

            List<Score> stored;
            m_Boards.TryGetValue(leaderboardId, out stored);
            // Each player's best score within the time span, best first; rank 1 is the best.
            List<Score> ranked = (stored ?? new List<Score>())
                .Where(s => s.date >= since)
                .GroupBy(s => s.userID)
                .Select(g => g.OrderByDescending(s => s.value).First())
                .OrderByDescending(s => s.value)
                .Select((s, i) => new Score { rank = i + 1, userID = s.userID, value = s.value, date = s.date })
                .ToList();

            LeaderboardScoreData data = new LeaderboardScoreData();
            data.Scores = ranked.Take(rowCount).ToArray();
            // Null while the player has no score on the board.
            data.PlayerScore = ranked.Find(s => s.userID == m_User.id);
            callback(data);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGamesPlatform: leaderboard UI " + leaderboardId);
        }

        public void SignOut()
        {
            m_User.authenticated = false;
        }

        public string GetUserDisplayName()
        {
            return m_User.authenticated ? m_User.userName : string.Empty;
        }
    }
}
