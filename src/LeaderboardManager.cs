/*
 * Shows a Google Play Games leaderboard in fixed UI rows and reports scores through Unity's Social
 * API. Start signs the player in. Each time-span button highlights itself and requests the top 25
 * public scores, whose callback fills four parallel lists plus the rank and score texts. IDs are
 * then resolved to profiles to fill names, and the last row goes to the local player. The lists
 * and playerScore are shared across these callbacks, so each load overwrites the last.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LeaderboardManager : MonoBehaviour
{
    private string debugMessage;
    private LeaderboardTimeSpan ldType = LeaderboardTimeSpan.AllTime;
    /// <summary>
    /// Null until SelectButton first runs, so the first call has no previous button to reset.
    /// </summary>
    private Image buttonImageSelected;

    /// <summary>
    /// Parallel lists: entry i of each describes the same leaderboard entry; names are filled
    /// later, in UsersLoaded.
    /// </summary>
    List<int> rankList = new List<int>();
    List<string> nameIDList = new List<string>();
    List<string> nameList = new List<string>();
    List<string> scoreList = new List<string>();

    /// <summary>
    /// The local player's own entry from the last load, used for the last row when the player is
    /// not among the loaded names.
    /// </summary>
    private UnityEngine.SocialPlatforms.IScore playerScore;

    #region Inspector
    public Text messageLog;
    public Text[] leaderboardRanks;
    public Text[] leaderboardNames;
    public Text[] leaderboardScores;
    public string leaderboardID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Index 0 is the selected color and index 1 the unselected one, so at least two entries are
    /// needed.
    /// </summary>
    public Color[] buttonStatesColors;
    public GameObject[] lbButtons;
    [SerializeField]
    private Image allTimeButtonImage, weekButtonImage, todayButtonImage;
    #endregion Inspector

    #region MonoBehaviour API
    void Start()
    {
        LogIn();
    }

    void OnEnable()
    {
        SelectButton(LeaderboardTimeSpan.AllTime);
    }
    #endregion MonoBehaviour API

    public void ShowAllTimeResults()//used in button press
    {
        UnityEngine.Debug.Log("Leaderboard.ShowAllTimeResults..");
        SelectButton(LeaderboardTimeSpan.AllTime);
         LoadScores(LeaderboardTimeSpan.AllTime);
    }

    public void ShowWeekResults()//used in button press
    {
        UnityEngine.Debug.Log("Leaderboard.ShowWeekResults..");
        SelectButton(LeaderboardTimeSpan.Weekly);
        LoadScores(LeaderboardTimeSpan.Weekly);
    }

    public void ShowTodayResults()//used in button press
    {
        UnityEngine.Debug.Log("Leaderboard.ShowTodayResults..");
        SelectButton(LeaderboardTimeSpan.Daily);
        LoadScores(LeaderboardTimeSpan.Daily);
    }

    private void SelectButton(LeaderboardTimeSpan timeScope)
    {
        if (buttonImageSelected)
        {
            buttonImageSelected.color = buttonStatesColors[1];
        }

        switch (timeScope)
        {
            case LeaderboardTimeSpan.AllTime:
                buttonImageSelected = allTimeButtonImage;
                break;
            case LeaderboardTimeSpan.Weekly:
                buttonImageSelected = weekButtonImage;
                break;
            case LeaderboardTimeSpan.Daily:
                buttonImageSelected = todayButtonImage;
                break;
            // A time span with no case keeps the previously selected image, which the next line
            // colors as selected again.
            default:
                break;
        }

        buttonImageSelected.color = buttonStatesColors[0];
    }

    public void LogIn()
    {
        UnityEngine.Debug.Log("Checking if user is logging in..");

        if (!Social.localUser.authenticated)
        {
            UnityEngine.Debug.Log("Logging in..");

            // Sign-in is asynchronous and the callback only logs the outcome; nothing here waits
            // for it or retries.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    UnityEngine.Debug.Log("Login Sucess");
                }
                else
                {
                    UnityEngine.Debug.Log("Login failed");

                }
            });
        }
        else
        {
            UnityEngine.Debug.Log("Already Logged In");
        }

    }

    public void OnShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
    }


    public void AddScore(int score, string Leaderboard)
    {
        // When the player is not signed in, the score is dropped with no report or log.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, Leaderboard, (bool success) => {
                if (success)
                {
                    UnityEngine.Debug.Log("<color=green>Leaderboard.Update Score Success</color>");
                }
                else
                {
                    UnityEngine.Debug.Log("<color=blue>Leaderboard.Update Score Failed</color>");
                }
            });

        }

    }

    void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        UnityEngine.Debug.Log("Log Out");
    }

    public void LoadScores(LeaderboardTimeSpan TimeSpan = LeaderboardTimeSpan.AllTime)
    {
        if (PlayGamesPlatform.Instance == null)
        {
            return;
        }

        // Requests up to 25 entries from the top of the public board for the given span;
        // everything after happens in the callback.
        PlayGamesPlatform.Instance.LoadScores
            (
                leaderboardID,
                LeaderboardStart.TopScores,
                25,
                LeaderboardCollection.Public,
                TimeSpan,
                (LeaderboardScoreData data) =>
                {
                    //Show scores

                    playerScore = data.PlayerScore;

                    // Clearing first keeps the lists aligned; nameList stays empty until profiles
                    // load.
                    rankList.Clear();
                    nameList.Clear();
                    nameIDList.Clear();
                    scoreList.Clear();

                    foreach (UnityEngine.SocialPlatforms.IScore score in data.Scores)
                    {
                        rankList.Add(score.rank);
                        nameIDList.Add(score.userID);
                        scoreList.Add(score.formattedValue);

                        PrintScore(score);
                    }
                    OpenLeaderboard();


                }
            );

    }

    /// <summary>
    /// Blanks only the first four rows, so each Text array needs at least four entries.
    /// </summary>
    public void ClearLeaderboard()
    {
        for (int i = 0; i < 4; i++)
        {
            leaderboardRanks[i].text = string.Empty;
            leaderboardNames[i].text = string.Empty;
            leaderboardScores[i].text = string.Empty;
        }
    }

    void OpenLeaderboard()
    {
        for (int j = 0; j < leaderboardRanks.Length; j++)
        {
            leaderboardRanks[j].text = string.Empty;
            leaderboardNames[j].text = string.Empty;
            leaderboardScores[j].text = string.Empty;
        }

        // This placeholder stays until UsersLoaded writes a name over it, which happens only when
        // at least one profile loads.
        leaderboardNames[0].text = "No data";

        // The last row is left out for the local player; with four rows and 25 scores, n = min(3,
        // 25) = 3, filling rows 0 to 2.
        for (int i = 0, n = Mathf.Min(leaderboardRanks.Length - 1, rankList.Count); i < n; i++)
        {
            UnityEngine.Debug.Log("LeaderbardRank: " + leaderboardRanks[i]);
            if (leaderboardRanks[i])
            {
                leaderboardRanks[i].text = rankList[i] + "°";
                leaderboardScores[i].text = scoreList[i];
                UnityEngine.Debug.Log("LeaderbardRowUpdated: " + i);
            }
        }

        // Score data carries IDs but no names, so names and the local row are filled only after
        // profiles load.
        LoadUsers(nameIDList.ToArray());
    }

    void LoadUsers(string[] userIDs)
    {
        UnityEngine.Debug.Log("There was " + userIDs.Length + " user ids");
        // Without authentication no profiles are requested, and names and the local row keep their
        // placeholder or empty text.
        if (Social.localUser.authenticated)
        {
            Social.LoadUsers(userIDs, UsersLoaded);
        }
    }


    void UsersLoaded(UnityEngine.SocialPlatforms.IUserProfile[] profiles)
    {
        UnityEngine.Debug.Log("There was " + profiles.Length + " profiles loaded");

        // Names are paired with ranks and scores by index, so the rows rely on profiles arriving
        // in the order of the IDs passed in.
        nameList.Clear();

        for (int i = 0, n = profiles.Length; i < n; i++)
        {
            nameList.Add(profiles[i].userName);
            UnityEngine.Debug.Log("PROFILE NAME = " + profiles[i].userName);
        }

        for (int i = 0, n = Mathf.Min(leaderboardNames.Length - 1, nameList.Count); i < n; i++)
        {
            leaderboardNames[i].text = nameList[i];
        }

        LocalUserRankMatch();
    }

    /// <summary>
    /// The first loaded name equal to the local display name copies that entry's rank, name and
    /// score into row 3 and stops.
    /// </summary>
    void LocalUserRankMatch()
    {
        for (int i = 0; i < nameList.Count; i++)
        {

            if (PlayGamesPlatform.Instance.GetUserDisplayName() == nameList[i])
            {
                leaderboardRanks[3].text = rankList[i] + "°";
                leaderboardNames[3].text = nameList[i];
                leaderboardScores[3].text = scoreList[i];
                return;
            }

        }

        // Without a match, row 3 takes its rank from the player's own score entry and its points
        // from the locally kept scores.
        UIPoitSystemController pointSystem = Locator.Get<UIPoitSystemController>();

        leaderboardRanks[3].text = (null == playerScore) ? string.Empty : playerScore.rank + "°";
        leaderboardNames[3].text = PlayGamesPlatform.Instance.GetUserDisplayName();
        // Shows "No data" when no controller is registered; otherwise Scores needs at least five
        // entries.
        leaderboardScores[3].text = (null == pointSystem) ? "No data" : pointSystem.Scores[4].ToString();
    }

    private void PrintScore(UnityEngine.SocialPlatforms.IScore score)
    {
        // debugMessage keeps growing, so each log repeats every score printed earlier by this
        // component.
        debugMessage += (String.Format("\t userID {0}", score.userID));
        debugMessage += (String.Format(" -Value {0}", score.formattedValue));
        debugMessage += (String.Format(" -Date {0}", score.date));
        debugMessage += (String.Format(" -Rank {0}", score.rank));
        UnityEngine.Debug.LogFormat("<color=blue> {0} </color>", debugMessage);
    }
}
