/*
 * Drives one game-over offer button that can show a rewarded video, share a replay, open a
 * leaderboard or the Everyplay community, or open a rating page. On Menu.GameOver, showBanner has
 * calculateTime set offer flags from stored reward times and random draws, then labels the button
 * after the highest-priority flag. adButtonPressed runs that offer through ButtonAction or, once a
 * video has finished, unlocks cards and clears the flags. Rewards leave through the static
 * AddCredit and AddXP events after a finished video or a rewarded replay upload, and resetAd
 * clears all flags on quit or reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAds : MonoBehaviour
{
	public GameManager gameManager;
	public GameObject watchAdButton;
	public Text watchAdText;

	private int creditWaitTime = 6;
	private int adWaitTime = 5;

	/// <summary>
	/// Offer flags, read in the same priority order by showBanner and ButtonAction: credit, double
	/// XP, XP, share, leaderboards, Everyplay, rating.
	/// </summary>
	private bool adWatched					= false;
	private bool rewardCredit				= false;
	private bool doubleXP					= false;
	private bool rewardXP					= false;
	private bool askToShare					= false;
	private bool rewardShare				= false;
	private bool visitEveryplay				= false;
	private bool viewHighScores				= false;
	private bool askToRate					= false;
	private bool newHighScore				= false;
	private bool uploadStarted				= false;
	private bool gameOver					= false;
	/// <summary>
	/// XP reported by Scoreboard.AddXP for the last game; the double XP offer pays twice this
	/// amount.
	/// </summary>
	private ObscuredInt gainedXP			= 0;

	public delegate void Reward(int amount);
	public static event Reward AddCredit;
	public static event Reward AddXP;

	public delegate void AdEvent();
	public static event AdEvent AdWatched;
	public static event AdEvent shareReplay;
	public static event AdEvent openEveryplay;

	public delegate bool AdRequest();
	public static event AdRequest isReplayReady;
	public static event AdRequest isEveryplaySupported;

	public delegate void Leaderboard();
	public static event Leaderboard showStreak;
	public static event Leaderboard showTimed;
	public static event Leaderboard showTrickShot;
	public static event Leaderboard showKnockout;

	DateTime rewardTime;
	DateTime currentTime;

	private void OnEnable ()
	{
		Menu.GameOver += showBanner;

		GameManager.QuitGame += resetAd;
		GameManager.ResetGame += resetAd;
		GameManager.UnlockCards += resetAdIfWatched;

		Scoreboard.AddXP += xpGained;
		Scoreboard.NewHighScore += setHighScore;

		Everyplay.UploadDidStart += UploadStarted;
		Everyplay.WasClosed += everyplayClosed;
	}

	private void OnDisable ()
	{
		Menu.GameOver -= showBanner;

		GameManager.QuitGame -= resetAd;
		GameManager.ResetGame -= resetAd;
		GameManager.UnlockCards -= resetAdIfWatched;

		Scoreboard.AddXP -= xpGained;
		Scoreboard.NewHighScore -= setHighScore;

		Everyplay.UploadDidStart -= UploadStarted;
		Everyplay.WasClosed -= everyplayClosed;
	}

	// Use this for initialization
	private void Start ()
	{
		watchAdButton.SetActive(false);
	}

	/// <summary>
	/// Until a video finishes, a tap runs the current offer; after adComplete sets adWatched, the
	/// next tap opens the card unlock and clears all offer state.
	/// </summary>
	public void adButtonPressed ()
	{
		if (!adWatched) {
			ButtonAction ();
		}

		else {
			gameManager.unlockCards ();
			resetAd ();
		}
	}

	private void ButtonAction ()
	{
		// Hidden before any offer runs; HandleShowResult shows it again when the video is skipped
		// or fails.
		watchAdButton.SetActive(false);

		// Without a ready rewarded video, the branches below skip the video rewards and the
		// leaderboard offer, and try only sharing, Everyplay and rating.
		if (Advertisement.IsReady ("rewardedVideo")) {

			if (rewardCredit || doubleXP || rewardXP) {

				// The game-over screens are hidden during the video only for XP offers; with a
				// credit on offer they stay up.
				if (!rewardCredit)
				{
					gameManager.menu.gameOverScreen.SetActive(false);
					gameManager.menu.nextCredit.SetActive(false);
				}

				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			}

			else if (askToShare) {
				askToShare = false;
				viewHighScores = false;
				visitEveryplay = true;

				if (rewardShare)
				{
					gameManager.menu.gameOverScreen.SetActive(false);
					gameManager.menu.nextCredit.SetActive(false);
				}

				shareReplay ();
			}

			else if (viewHighScores) {

				if (gameManager.gameMode == GameManager.GameMode.streak) {
					showStreak ();
				}

				else if (gameManager.gameMode == GameManager.GameMode.timed) {
					showTimed ();
				}

				else if (gameManager.gameMode == GameManager.GameMode.trickshot) {
					showTrickShot ();
				}

				else if (gameManager.gameMode == GameManager.GameMode.knockout) {
					showKnockout ();
				}
			}

			else if (visitEveryplay) {
				// Cleared first so that everyplayClosed takes the shared-replay path only if an
				// upload starts during this visit.
				uploadStarted = false;
				openEveryplay ();
			}

			else if (askToRate) {
				Application.OpenURL("market://details?id=com.torvotro.hardwoodrivals&hl=en");
				PlayerPrefs.SetInt("gamerated", 1);
			}
		}

		else if (askToShare) {

			if (rewardShare)
			{
				gameManager.menu.gameOverScreen.SetActive(false);
				gameManager.menu.nextCredit.SetActive(false);
			}

			shareReplay ();
		}

		else if (visitEveryplay) {
			uploadStarted = false;
			openEveryplay ();
		}

		else if (askToRate) {
			Application.OpenURL("market://details?id=com.torvotro.hardwoodrivals&hl=en");
			PlayerPrefs.SetInt("gamerated", 1);
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			adComplete ();
			break;
		case ShowResult.Skipped:
		case ShowResult.Failed:
			// Brings back what ButtonAction hid, so the player can go on or take the offer again.
			watchAdButton.SetActive(true);
			gameManager.menu.gameOverScreen.SetActive(true);
			gameManager.menu.nextCredit.SetActive(gameManager.myRival.gameObject.activeSelf);
			break;
		}
	}

	public void ShowDefaultAd ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}

	/// <summary>
	/// Sets gameOver, then labels the button. With a rewarded video ready, it recalculates offers
	/// and takes the first matching case: a fresh offer, a finished video while creditAmount is
	/// above zero, or a started upload. Otherwise it skips calculateTime and uses only the flags
	/// still set.
	/// </summary>
	private void showBanner ()
	{
		gameOver = true;

		if (Advertisement.IsReady ("rewardedVideo")) {
			calculateTime ();

			if (!adWatched && !uploadStarted) {

				if (rewardCredit) {
					watchAdButton.SetActive (true);
					watchAdText.text = "WATCH  AD  FOR  1  CREDIT";

					// adShown is written as DateTime.ToBinary text; calculateTime reads it back to
					// measure the adWaitTime gap.
					PlayerPrefs.SetString ("adShown", System.DateTime.Now.ToBinary().ToString());
				}

				else if (doubleXP) {
					watchAdButton.SetActive (true);
					watchAdText.text = "WATCH  AD  FOR  DOUBLE  XP";

					PlayerPrefs.SetString ("adShown", System.DateTime.Now.ToBinary().ToString());
				}

				else if (rewardXP) {
					// A stored 1 under this key raises each XP reward from 15 to 25, here and in
					// adComplete and everyplayClosed.
					if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
						watchAdButton.SetActive (true);
						watchAdText.text = "WATCH  AD  FOR  25  XP";
					}

					else {
						watchAdButton.SetActive (true);
						watchAdText.text = "WATCH  AD  FOR  15  XP";
					}

					PlayerPrefs.SetString ("adShown", System.DateTime.Now.ToBinary().ToString());
				}

				else if (askToShare) {

					if (isReplayReady ()) {

						watchAdButton.SetActive (true);

						if (newHighScore) {
							if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
								watchAdText.text = "SHARE  YOUR  HIGH  SCORE  FOR  25  XP!";
							}

							else {
								watchAdText.text = "SHARE  YOUR  HIGH  SCORE  FOR  15  XP!";
							}

							// rewardShare makes everyplayClosed pay the XP once an upload has
							// started and Everyplay closes.
							rewardShare = true;
						}

						else {
							watchAdText.text = "SHARE  YOUR  REPLAY!";
						}
					}

					else if (PlayerPrefs.HasKey("signedin")) {
						watchAdButton.SetActive (true);
						watchAdText.text = "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!";
						// Clearing askToShare lets ButtonAction reach the leaderboard branch,
						// provided calculateTime also set viewHighScores, which it skips in horse
						// mode.
						askToShare = false;
					}
				}

				else if (viewHighScores) {
					if (PlayerPrefs.HasKey("signedin")) {
						watchAdButton.SetActive (true);
						watchAdText.text = "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!";
					}
				}

				else if (visitEveryplay) {

					if (isEveryplaySupported ()) {
						watchAdButton.SetActive (true);

						if (rewardShare) {
							watchAdText.text = "REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!";
							askToShare = false;
							viewHighScores = false;
							visitEveryplay = true;
						}

						else {
							watchAdText.text = "VIEW  REPLAYS  FROM  THE  EVERYPLAY  COMMUNITY";
						}
					}
				}

				else if (askToRate) {
					watchAdButton.SetActive (true);
					watchAdText.text = "WOULD  YOU  LIKE  TO  RATE  THE  GAME?";
				}

				return;
			}

			else if (adWatched && ObscuredPrefs.GetInt("creditAmount") > 0) {
				AdWatched ();

				watchAdButton.SetActive (true);

				if (doubleXP) {
					// Shows the same amount adComplete paid: a game worth 12 XP reads 24.
					watchAdText.text = "YOU EARNED " + gainedXP*2 + "  XP!  TAP  TO  VISIT  THE  CARD  SHOP";
				}

				else if (rewardXP) {
					if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
						watchAdText.text = "YOU  EARNED  25  XP!  TAP  TO  VISIT  THE  CARD  SHOP";
					}

					else {
						watchAdText.text = "YOU  EARNED  15  XP!  TAP  TO  VISIT  THE  CARD  SHOP";
					}
				}

				return;
			}

			else if (uploadStarted) {
				watchAdButton.SetActive (true);
				watchAdText.text = "REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!";

				rewardCredit = false;
				doubleXP = false;
				rewardXP = false;
				askToShare = false;
				viewHighScores = false;
				visitEveryplay = true;

				return;
			}
		}

		else if (askToShare) {

			if (isReplayReady ()) {

				watchAdButton.SetActive (true);

				if (newHighScore) {
					if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
						watchAdText.text = "SHARE  YOUR  HIGH  SCORE  FOR  25  XP!";
					}

					else {
						watchAdText.text = "SHARE  YOUR  HIGH  SCORE  FOR  15  XP!";
					}

					rewardShare = true;
				}

				else {
					watchAdText.text = "SHARE  YOUR  REPLAY!";
				}
			}

			else if (PlayerPrefs.HasKey("signedin")) {
				watchAdButton.SetActive (true);
				watchAdText.text = "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!";
				askToShare = false;
			}
		}

		else if (viewHighScores) {
			if (PlayerPrefs.HasKey("signedin")) {
				watchAdButton.SetActive (true);
				watchAdText.text = "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!";
			}
		}

		else if (visitEveryplay) {

			if (isEveryplaySupported ()) {
				watchAdButton.SetActive (true);

				if (rewardShare) {
					watchAdText.text = "REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!";
				}

				else {
					watchAdText.text = "VIEW  REPLAYS  FROM  THE  EVERYPLAY  COMMUNITY";
				}
			}
		}

		else if (askToRate) {
			watchAdButton.SetActive (true);
			watchAdText.text = "WOULD  YOU  LIKE  TO  RATE  THE  GAME?";
		}
	}

	/// <summary>
	/// Runs only for a finished video. A credit offer wins over XP: with rewardCredit set, one
	/// credit is paid and no XP, and creditRewarded starts the creditWaitTime wait.
	/// </summary>
	private void adComplete ()
	{
		adWatched = true;

		if (rewardCredit) {
			watchAdButton.SetActive (true);
			watchAdText.text = "YOU  EARNED  1  CREDIT!  TAP  TO  VISIT  THE  CARD  SHOP";
			PlayerPrefs.SetString("creditRewarded", DateTime.Now.ToBinary().ToString());

			AddCredit (1);
		}

		else if (doubleXP) {
			AddXP (gainedXP*2);
		}

		else if (rewardXP) {
			if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
				AddXP (25);
			}

			else {
				AddXP (15);
			}
		}
	}

	private void UploadStarted(int videoID)
	{
		uploadStarted = true;
	}

	/// <summary>
	/// Acts only after an upload started or a game ended. With rewardShare set, it pays the share
	/// XP and keeps the game-over screens hidden; otherwise it switches to the community offer and
	/// brings the screens back.
	/// </summary>
	private void everyplayClosed ()
	{
		if (uploadStarted) {

			if (rewardShare) {
				askToShare = false;
				viewHighScores = false;
				visitEveryplay = true;

				watchAdText.text = "REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!";

				gameManager.menu.gameOverScreen.SetActive(false);
				gameManager.menu.nextCredit.SetActive(false);

				if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1) {
					AddXP (25);
				}

				else {
					AddXP (15);
				}
			}

			else {
				watchAdButton.SetActive(true);
				watchAdText.text = "REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!";

				rewardCredit = false;
				doubleXP = false;
				rewardXP = false;
				askToShare = false;
				viewHighScores = false;
				visitEveryplay = true;

				gameManager.menu.gameOverScreen.SetActive(true);
				gameManager.menu.nextCredit.SetActive(true);
			}
		}

		else if (gameOver) {
			gameManager.menu.gameOverScreen.SetActive(true);
			gameManager.menu.nextCredit.SetActive(true);
		}
	}

	/// <summary>
	/// Clears every flag and gainedXP but leaves the PlayerPrefs times, so the adShown and
	/// creditRewarded waits carry across games.
	/// </summary>
	private void resetAd ()
	{
		watchAdButton.SetActive(false);

		adWatched = false;
		rewardCredit = false;
		doubleXP = false;
		rewardXP = false;
		askToShare = false;
		rewardShare = false;
		visitEveryplay = false;
		viewHighScores = false;
		askToRate = false;
		newHighScore = false;
		uploadStarted = false;
		gameOver = false;

		gainedXP = 0;
	}

	/// <summary>
	/// A card unlock clears offer state only after a finished video; otherwise pending offers stay.
	/// </summary>
	private void resetAdIfWatched ()
	{
		if (adWatched) {
			resetAd ();
		}
	}

	/// <summary>
	/// Without adShown, rewardXP is set. Once adShown is over adWaitTime minutes old, gained XP of
	/// 6 to 24 gives doubleXP when Range(0,3) returns 0 or 1 (two chances in three), and rewardXP
	/// on 2; any other amount gives rewardXP. Inside the wait, it tries in turn: share on a new
	/// high score or one chance in six, leaderboards one in six, then rating one in eleven if the
	/// game is unrated.
	/// </summary>
	private void calculateTime ()
	{
		currentTime = System.DateTime.Now;

		if (PlayerPrefs.HasKey ("adShown")) {
			rewardTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("adShown")));

			TimeSpan diff = currentTime.Subtract (rewardTime);

			if (diff.TotalMinutes > adWaitTime) {
				if (gainedXP > 5 && gainedXP < 25) {
					int rng = UnityEngine.Random.Range (0, 3);

					if (rng <= 1) {
						doubleXP = true;
					}

					else {
						rewardXP = true;
					}
				}

				else {
					rewardXP = true;
				}
			}

			else if (UnityEngine.Random.Range(0, 6) <= 0 || newHighScore) {
				askToShare = true;

				if (gameManager.gameMode != GameManager.GameMode.horse) {
					viewHighScores = true;
				}
			}

			else if (UnityEngine.Random.Range(0, 6) <= 0) {
				if (gameManager.gameMode != GameManager.GameMode.horse) {
					viewHighScores = true;
				}
			}

			else if (UnityEngine.Random.Range(0, 11) <= 0 && !PlayerPrefs.HasKey("gamerated")) {
				askToRate = true;
			}
		}

		else {
			rewardXP = true;
		}

		// A credit rides along with an XP offer when creditRewarded is missing or more than
		// creditWaitTime hours old: stored 7 hours ago sets rewardCredit, 5 hours ago does not.
		if (rewardXP || doubleXP) {
			if (PlayerPrefs.HasKey ("creditRewarded")) {
				rewardTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("creditRewarded")));

				TimeSpan diff = currentTime.Subtract (rewardTime);

				if (diff.TotalHours > creditWaitTime) {
					rewardCredit = true;
				}
			}

			else {
				rewardCredit = true;
			}
		}
	}

	private void xpGained (int xp)
	{
		gainedXP = xp;
	}

	private void setHighScore (int number)
	{
		newHighScore = true;
	}
}
