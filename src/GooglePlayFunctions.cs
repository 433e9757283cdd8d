/*
 * Connects the game to Google Play Games through Unity's Social API: signing in and out, opening
 * leaderboard and achievement screens, and reporting scores and achievements raised by events of
 * other components. Sign-in state is kept in two PlayerPrefs flags: "signedout", set by an
 * explicit sign-out and blocking the automatic login in Start, and "signedin", set after a
 * successful authentication. A successful login raises the static signedIn and UpdateUserName
 * events with the upper-cased user name and switches the leaderboard and achievement buttons to
 * their active sprites; LogOut reverses this. Every show or report method checks authentication
 * first: show methods fall back to LogIn, report methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayFunctions : MonoBehaviour
{
    /// <summary>
    /// True while an Authenticate call is outstanding, so repeated LogIn calls from buttons cannot
    /// start a second authentication before the callback arrives.
    /// </summary>
    private bool standby;
    public GameObject signOutButton;
    public Image leaderboardsButton, achievementsButton, streakLeaderboardsButton, timedLeaderboardsButton, trickShotLeaderboardsButton;
    /// <summary>
    /// Listeners receive the upper-cased user name; LogOut raises UpdateUserName with "PLAYER",
    /// while signedIn fires only on sign-in.
    /// </summary>
    public static event SocialEvent UpdateUserName, signedIn;
    public Sprite leaderboardsActive, leaderboardsInactive, achievementsActive, achievementsInactive;

    private void OnEnable()
    {
        Menu.unlockAchievement += UnlockAchievement;
        Scoreboard.unlockAchievement += UnlockAchievement;
        Scoreboard.postHighScore += ReportHighScore;
        CardObject.unlockAchievement += UnlockAchievement;
        UnityAds.showStreak += ShowStreakLeaderboard;
        UnityAds.showTimed += ShowTimedLeaderboard;
        UnityAds.showTrickShot += ShowTrickShotLeaderboard;
        UnityAds.showKnockout += ShowKnockOutLeaderboard;
    }
    private void OnDisable()
    {
        Menu.unlockAchievement -= UnlockAchievement;
        Scoreboard.unlockAchievement -= UnlockAchievement;
        Scoreboard.postHighScore -= ReportHighScore;
        CardObject.unlockAchievement -= UnlockAchievement;
        UnityAds.showStreak -= ShowStreakLeaderboard;
        UnityAds.showTimed -= ShowTimedLeaderboard;
        UnityAds.showTrickShot -= ShowTrickShotLeaderboard;
        UnityAds.showKnockout -= ShowKnockOutLeaderboard;
    }
    /// <summary>
    /// Activate makes Play Games the active Social platform, which Social.localUser and the cast in
    /// LogOut rely on. The sign-out button stays hidden here even for an already authenticated
    /// user; only a successful LogIn callback shows it.
    /// </summary>
    private void Start()
    {
        PlayGamesPlatform.Activate();
        signOutButton.SetActive(false);
        if (!PlayerPrefs.HasKey("signedout"))
        {
            if (Social.localUser.authenticated)
            {
                signedIn(Social.localUser.userName.ToUpper());
                UpdateUserName(Social.localUser.userName.ToUpper());
                PlayerPrefs.SetInt("signedin", 1);
            }
            else
            {
                LogIn();
            }
        }
    }
    /// <summary>
    /// The callback clears standby whatever the outcome; a failure removes "signedin" but leaves
    /// "signedout" in place, so automatic login on the next launch stays blocked.
    /// </summary>
    private void LogIn()
    {
        if (!Social.localUser.authenticated && !standby)
        {
            PlayGamesPlatform.Activate();
            standby = true;
            Social.localUser.Authenticate((bool success) =>
            {
                standby = false;
                if (success)
                {
                    signedIn(Social.localUser.userName.ToUpper());
                    UpdateUserName(Social.localUser.userName.ToUpper());
                    signOutButton.SetActive(true);
                    if (PlayerPrefs.HasKey("signedout"))
                    {
                        PlayerPrefs.DeleteKey("signedout");
                    }
                    PlayerPrefs.SetInt("signedin", 1);
                    achievementsButton.overrideSprite = achievementsActive;
                    leaderboardsButton.overrideSprite = leaderboardsActive;
                    streakLeaderboardsButton.overrideSprite = leaderboardsActive;
                    timedLeaderboardsButton.overrideSprite = leaderboardsActive;
                    trickShotLeaderboardsButton.overrideSprite = leaderboardsActive;
                }
                else
                {
                    if (PlayerPrefs.HasKey("signedin"))
                    {
                        PlayerPrefs.DeleteKey("signedin");
                    }
                }
            });
        }
    }
    /// <summary>
    /// Storing "signedout" makes Start skip automatic login on later launches until a manual LogIn
    /// succeeds and deletes the key.
    /// </summary>
    private void LogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        UpdateUserName("PLAYER");
        PlayerPrefs.SetInt("signedout", 1);
        if (PlayerPrefs.HasKey("signedin"))
        {
            PlayerPrefs.DeleteKey("signedin");
        }
        achievementsButton.overrideSprite = achievementsInactive;
        leaderboardsButton.overrideSprite = leaderboardsInactive;
        streakLeaderboardsButton.overrideSprite = leaderboardsInactive;
        timedLeaderboardsButton.overrideSprite = leaderboardsInactive;
        trickShotLeaderboardsButton.overrideSprite = leaderboardsInactive;
        signOutButton.SetActive(false);
    }
    /// <summary>
    /// Single button that signs in when signed out and signs out when signed in.
    /// </summary>
    public void GPGButton()
    {
        if (!Social.localUser.authenticated)
        {
            LogIn();
        }
        else
        {
            LogOut();
        }
    }
    public void ShowLeaderboards()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            LogIn();
        }
    }
    /// <summary>
    /// Opens one leaderboard by its ID; when not signed in it only starts a login, so the player
    /// must tap again after it succeeds.
    /// </summary>
    public void ShowStreakLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_STREAK_LEADERBOARD_ID");
        }
        else
        {
            LogIn();
        }
    }
    public void ShowTimedLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_TIMED_LEADERBOARD_ID");
        }
        else
        {
            LogIn();
        }
    }
    public void ShowTrickShotLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_TRICK_SHOT_LEADERBOARD_ID");
        }
        else
        {
            LogIn();
        }
    }
    public void ShowKnockOutLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_KNOCKOUT_LEADERBOARD_ID");
        }
        else
        {
            LogIn();
        }
    }
    /// <summary>
    /// The int score widens to the long Social.ReportScore takes; the result is ignored, and
    /// nothing is sent or kept for later when not signed in.
    /// </summary>
    public void ReportHighScore(int highScore, string leaderboardID)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(highScore, leaderboardID, (bool success) =>
            {
            });
        }
    }
    /// <summary>
    /// Loads one all-time public score centred on the player from the streak leaderboard and writes
    /// its fields to the console.
    /// </summary>
    private void RetrieveStreakHighScore()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.LoadScores("YOUR_STREAK_LEADERBOARD_ID",
            LeaderboardStart.PlayerCentered,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) =>
            {
                Debug.Log(data.Valid);
                Debug.Log(data.Id);
                Debug.Log(data.PlayerScore);
                Debug.Log(data.PlayerScore.userID);
                Debug.Log(data.PlayerScore.formattedValue);
            }
        );
        }
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            LogIn();
        }
    }
    /// <summary>
    /// Reporting 100 percent progress unlocks a standard achievement outright.
    /// </summary>
    private void UnlockAchievement(string achievementID)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementID, 100.0f, (bool success) =>
            {
            });
        }
    }
    /// <summary>
    /// Adds value steps to an incremental achievement; ignored when not signed in.
    /// </summary>
    public void IncrementAchievement(string achievementID, int value)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(achievementID, value, (bool success) =>
            {
            });
        }
    }
    /// <summary>
    /// Signature shared by signedIn and UpdateUserName; the string is the name to display.
    /// </summary>
    public delegate void SocialEvent(string username);
}
