// Stands in for UnityEngine.Social and UnityEngine.SocialPlatforms: the active social platform and its
// interfaces. Before a platform is made active, a local one signs in one local player and keeps
// leaderboards in memory, with the name of each player who posted to them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform s_Active;

        public static ISocialPlatform Active
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = new Local();
                }
                return s_Active;
            }
            set { s_Active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Active.LoadUsers(userIDs, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowLeaderboardUI();
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        int rank { get; }
        string userID { get; }
        string formattedValue { get; }
        DateTime date { get; }
        long value { get; }
    }

    public class UserProfile : IUserProfile
    {
        public string userName { get; set; }
        public string id { get; set; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        public bool authenticated { get; set; }

        /// <summary>
        /// Succeeds at once without asking any platform, unlike Unity's LocalUser, which hands the
        /// request to the active social platform.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public class Score : IScore
    {
        public int rank { get; set; }
        public string userID { get; set; }
        public string formattedValue { get { return value.ToString(); } }
        public DateTime date { get; set; }
        public long value { get; set; }
    }

    /// <summary>
    /// One local player; every reported score is kept per board with its date, and the player's name by id.
    /// </summary>
    public class Local : ISocialPlatform
    {
        protected readonly LocalUser m_User = new LocalUser { id = "local", userName = "Player" };
        protected readonly Dictionary<string, List<Score>> m_Boards = new Dictionary<string, List<Score>>();
        private readonly Dictionary<string, string> m_Names = new Dictionary<string, string>();

        public ILocalUser localUser
        {
            get { return m_User; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_User.authenticated)
            {
                callback(false);
                return;
            }
            if (!m_Boards.ContainsKey(board))
            {
                m_Boards[board] = new List<Score>();
            }
            m_Boards[board].Add(new Score { userID = m_User.id, value = score, date = DateTime.Now });
            m_Names[m_User.id] = m_User.userName;
            callback(true);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            List<IUserProfile> profiles = new List<IUserProfile>();
            foreach (string userID in userIDs)
            {
                if (m_Names.ContainsKey(userID))
                {
                    profiles.Add(new UserProfile { id = userID, userName = m_Names[userID] });
                }
            }
            callback(profiles.ToArray());
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI");
        }
    }
}
