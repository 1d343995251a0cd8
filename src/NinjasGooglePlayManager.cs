/*
 * Connects the game to Google Play Games. Awake builds a default client configuration, activates
 * the platform so Unity's Social API routes through it, and starts a login. Each public action
 * authenticates through Social.localUser and does its work in the callback: it opens the
 * leaderboard or achievements screen, reports a score or unlocks achievements, and shows NinjasUI
 * panels when login fails. Only Login and LogOut update loggedIn, and every step is logged by
 * dprint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class NinjasGooglePlayManager : MonoBehaviour
{
    [SerializeField] private NinjasUI ninjasUI;
    [SerializeField] private MissionsManager missionsManager;

    // Leaderboard 
    // https://developers.google.com/games/services/console/enabling
    private string leaderboard_id = "YOUR_LEADERBOARD_ID";

    // Achievements
    // https://developers.google.com/games/services/console/enabling
    private int achievementCount = 5;
    private string[] achievementIDs = new string[]
    {
        "YOUR_ACHIEVEMENT_ID_1",
        "YOUR_ACHIEVEMENT_ID_2",
        "YOUR_ACHIEVEMENT_ID_3",
        "YOUR_ACHIEVEMENT_ID_4",
        "YOUR_ACHIEVEMENT_ID_5",
    };

    /// <summary>
    /// every time player does action in the achievement it must report progress. The achievement is unlocked at 100
    ///
    /// THere is math since unity likes float, but we can't handle rounding
    /// So, LEAVE THE 100 as it is
    /// Save a double that is 100, and then it allows the code to be clean
    /// </summary>
    private readonly double achievmentProgressUnlock = 100d;

    /// <summary>
    /// Progress at which an achievement is revealed
    /// </summary>
    private readonly double achievementProgressReveal;


    // GUI
    [SerializeField] private Text statusText;
    /// <summary>
    /// Typed score read by AddDebugHighScore.
    /// </summary>
    [SerializeField] private Text highScoreTextField;
    /// <summary>
    /// Last player id and score written by the leaderboard load callback and returned by
    /// GetScoreFromLeaderBoard.
    /// </summary>
    string username = "";
    int highscore;

    void Awake()
    {
        statusText.text = "";
        dprint("Starting...");

        // Add the google play mgr when app loads
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        // Activate follows InitializeInstance and comes before Login, so Social.localUser is the
        // Play Games user.
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        Login();
    }

    /// <summary>
    /// Set only in the Login callback and by LogOut. Other Authenticate calls leave it unchanged.
    /// </summary>
    private bool loggedIn = false;
    public bool LoggedIn { get { return loggedIn; } }


    /// <summary>
    /// button press
    /// </summary>
    public void GPLeaderboardButton()
    {
        try
        {
            // Authenticates before showing the board. On failure the NinjasUI explanation panel is
            // shown instead.
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    dprint("Login Sucess, showing leaderboard");
                    ShowLeaderboards();
                }
                else
                {
                    dprint("Login failed, not showing leaderboard");
                    ninjasUI.LeaderboardUnavailableTutorialPanel();
                }
            });
    
        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }
    }


    /// <summary>
    /// social-ui plugin must be enabled if called from the mobile app
    /// will show leaderboards from google play games
    /// </summary>
    public void ShowLeaderboards()
    {
        dprint("ShowLeaderboards():");
        // Checks authentication again, since this can also be called directly.
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            dprint("Success.");
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            dprint("Cannot show leaderboard: not authenticated");
        }
    }


    /// <summary>
    /// button press
    /// </summary>
    public void AddDebugHighScore()
    {
        int debugValue = 0;
        // Only whole numbers are reported. For example, 250 is sent, while 12.5 or empty text is
        // just logged.
        if (int.TryParse(highScoreTextField.text, out debugValue))
        {
            dprint("AddDebugHighScore trying to add debug score of '" + highScoreTextField.text + "'.");
            AddScoreToLeaderBoard(debugValue);
        }
        else
        {
            dprint("AddDebugHighScore failed because '" + highScoreTextField.text + "' is not a valid integer.");
        }

    }



    /// <summary>
    /// must be connected to your unity dashboard, IDK if this specific function can be copied 
    /// from the mobile application
    /// </summary>
    public void AddScore(int score)
    {
        try
        {
            Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                dprint("Login Sucess, Reporting Score");
                AddScoreToLeaderBoard(score);
            }
            else
            {
                dprint("Login failed, score not reported");
            }
        });

        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }

    }

    public void TryLoggingIn()
    {
        try
        {
            Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                dprint("Login Sucess, Reporting Score");    
            }
            else
            {
                dprint("Login failed, score not reported");
            }
        });

        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }

    }


    /// <summary>
    /// must be connected to your unity dashboard
    /// this function verifies authentication for google play games
    /// should also work on mobile
    /// <summary>
    public void AddScoreToLeaderBoard(int score)
    {

        dprint("AddScoreToLeaderBoard()");
        // Reports only when already authenticated. The outcome arrives through the callback, which
        // only logs it.
        if (Social.localUser.authenticated)
        {
            dprint("Trying to ReportScore...");
            Social.ReportScore(score, leaderboard_id, (bool success) => {
                if (success)
                {
                    dprint("Update Score Success");
                }
                else
                {
                    dprint("Update Score Fail");
                }
            });
                
            
        }
        else
        {
            dprint("Cannot ReportScore: not authenticated");
        }

    }


    /// <summary>
    /// <summary>
    /// this function verifies authentication for google play games
    /// should also work on mobile
    /// <summary>
    public PlayerLeaderboardInfo GetScoreFromLeaderBoard()
    {

        dprint("GetScoreFromLeaderBoard()");
        if (Social.localUser.authenticated)
        {           
            // Requests one player-centered row from the public all-time board, so PlayerScore is
            // the local player's own entry.
            dprint("Trying to LoadScore...");
            // PlayGamesPlatform player
            PlayGamesPlatform.Instance.LoadScores(
             leaderboard_id,
                LeaderboardStart.PlayerCentered,
                1,
                LeaderboardCollection.Public,
                LeaderboardTimeSpan.AllTime,
                (data) => {
                   
                    Debug.Log(data.Valid);
                    Debug.Log(data.Id);
                    Debug.Log(data.PlayerScore);
                    // When the player has no score, the stored id and score keep their previous
                    // values.
                    if (data.PlayerScore == null)
                        return;
                    Debug.Log(data.PlayerScore.userID);
                    Debug.Log(data.PlayerScore.formattedValue);
                    
                    username = data.PlayerScore.userID;
                    // The leaderboard value is a long and is narrowed to int.
                    highscore = (int)data.PlayerScore.value;
                    
                });
        }

        // Returns whatever the fields hold at this point, which reflects the most recent load
        // whose callback has already run.
        return new PlayerLeaderboardInfo(username, highscore);
    }




    /// <summary>
    /// button press
    /// </summary>
    public void ShowAchievements()
    {
        dprint("ShowAchievements():");
        

        try
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    dprint("Login Sucess, showing achievement screen");
                    // Guards the UI call with a second check even after a successful login
                    // callback.
                    if (PlayGamesPlatform.Instance.localUser.authenticated)
                    {
                        dprint("Success.");
                        PlayGamesPlatform.Instance.ShowAchievementsUI();
                    }
                    else
                    {
                        dprint("Cannot show achievements: not authenticated");
                        ninjasUI.AchievementsUnavailableTutorialPanel();
                    }
    
                }
                else
                {
                    dprint("Login failed, not showing achievement screen");
                    ninjasUI.AchievementsUnavailableTutorialPanel();
                }
            });

        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }

    }
    /// <summary>
    /// Play games services must be connected
    /// Updates the achivements that have been passed in here
    /// </summary>
    /// <param name="aID"></param>
    public void AchievementUpdate(string[] aID)
    {
        try 
        {
            Social.localUser.Authenticate((bool success) =>
            {
                // A failed login leaves achievements untouched and logs nothing.
                if (success)
                {
                    // Loads every achievement and unlocks each one that is not yet completed and
                    // whose id is in aID. aID must not be null, because Array.IndexOf rejects it.
                    // Completed ones are skipped, so later calls add no XP for them.
                    Social.LoadAchievements(achievements =>
                    {
                        if (achievements.Length > 0)
                        {
                            foreach (IAchievement achievement in achievements)
                            {
                                if (achievement.completed || Array.IndexOf(aID, achievement.id) < 0)
                                    continue;
                                // Reports progress of 100, which Play Games treats as fully
                                // unlocked. Each confirmed unlock grants XP through
                                // MissionsManager.
                                PlayGamesPlatform.Instance.ReportProgress(achievement.id, achievmentProgressUnlock, (bool reportSuccess) =>
                                {
                                    if (reportSuccess)
                                    {
                                        dprint("Achievement '" + achievement.id + "' Unlock Successful");
                                        missionsManager.AddXPFromAchievement();
                                    }
                                    else
                                    {
                                        dprint("Failed to unlock achievement '" + achievement.id + "'");
                                    }
                                });
                            }
                        }
                        else
                            dprint("No achievements found"); 
                    });
                }
            });

        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }

    }


    /// <summary>
    /// Called from Awake. The result arrives in the callback and sets loggedIn.
    /// </summary>
    public void Login()
    {
        try
        {
            Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                dprint("Login Sucess");
                loggedIn = true;
            }
            else
            {
                dprint("Login failed");
                loggedIn = false;
            }
        });

        }
        catch (Exception e)
        {
            dprint("Login Failed due to Exception:\n" + e.Message);
        }

    }


    public void LogOut()
    {
        // Casts Social.Active to PlayGamesPlatform, which holds after Awake's Activate call, and
        // clears loggedIn without waiting for a result.
        dprint("Blind Logout Attempt");
        ((PlayGamesPlatform)Social.Active).SignOut();
        loggedIn = false;
    }


    //general debug message printing
    private void dprint(string message)
    {
        // Writes to the console and appends a line to statusText when it is assigned.
        Debug.Log(message);
        if (statusText != null)
            statusText.text += message + "\n";
    }
}


/// <summary>
/// Serializable player id and score pair returned by GetScoreFromLeaderBoard.
/// </summary>
[Serializable]
public class PlayerLeaderboardInfo
{
    public static PlayerLeaderboardInfo currentGame;

    public string Username = "";
    public int HighScore;

    public PlayerLeaderboardInfo(string username, int highScore)
    {
        Username = username;
        HighScore = highScore;
    }
}
