// Stands in for Google Play Games' BasicApi leaderboard types: the options of a score load and its result.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {
        Daily,
        Weekly,
        AllTime
    }

    public enum LeaderboardStart
    {
        TopScores,
        PlayerCentered
    }

    public enum LeaderboardCollection
    {
        Public,
        Social
    }

    public class LeaderboardScoreData
    {
        public IScore PlayerScore { get; set; }
        public IScore[] Scores { get; set; }
    }
}
