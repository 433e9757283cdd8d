using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps score for every mode from the balls' make and miss events, and runs the HORSE turns:
/// the shooter on court sets a shot, the other matches it, and a missed match can be challenged.
/// </summary>
public class Scoreboard : MonoBehaviour
{
	public GameManager gameManager;
	public Text P1ScoreText;
	public Text P2ScoreText;
	public Text horseModeText;
	public GameObject trickShotMenu;
	public GameObject horseChallengeMenu;

	[HideInInspector]
	public ObscuredInt P1Score;
	[HideInInspector]
	public ObscuredInt P2Score;
	[HideInInspector]
	public bool pigMode;
	[HideInInspector]
	public bool provingShot;
	[HideInInspector]
	public bool retryingShot;
	[HideInInspector]
	public bool shotMatch;
	[HideInInspector]
	public bool P1ShotChallenge;
	[HideInInspector]
	public bool P2ShotChallenge;
	[HideInInspector]
	public bool P1OnFire;
	[HideInInspector]
	public bool P2OnFire;

	private int P1MadeInARow;
	private int P2MadeInARow;
	private int P1Letters;
	private int P2Letters;
	private int trickShotMisses;
	private int tutorialStage;
	private bool tiedHighScore;
	private bool newHighScore;

	public static event HorseAction SwitchTurns;
	public static event HorseAction P1Victory;
	public static event HorseAction NewShot;
	public static event HorseAction Challenge;
	public static event ScoreAction TrickShotAttempt;
	public static event ScoreAction TutorialProgress;
	public static event ScoreAction NewHighScore;
	public static event ScoreAction TiedHighScore;
	public static event ScoreAction ResetRecording;
	public static event IncreaseXP AddXP;
	public static event Achievement unlockAchievement;
	public static event Leaderboard postHighScore;
	public static event MetaData setMetaData;

	public delegate void HorseAction(bool value);
	public delegate void ScoreAction(int value);
	public delegate void IncreaseXP(int xp);
	public delegate void Achievement(string achievementID);
	public delegate void Leaderboard(int score, string leaderboardID);
	public delegate void MetaData(string key, object value);

	private void OnEnable()
	{
		Basketball.P1HoopShotMade += shotMade;
		Basketball.P2HoopShotMade += shotMade;
		Basketball.ShotMissed += shotMissed;
		GameManager.ResetGame += resetGame;
		GameManager.EndGame += endGame;
	}

	private void OnDisable()
	{
		Basketball.P1HoopShotMade -= shotMade;
		Basketball.P2HoopShotMade -= shotMade;
		Basketball.ShotMissed -= shotMissed;
		GameManager.ResetGame -= resetGame;
		GameManager.EndGame -= endGame;
	}

	/// <summary>
	/// The int is the shooter's player number; a basket counts for that side in every mode, also
	/// in clutch time after the buzzer.
	/// </summary>
	private void shotMade(int player)
	{
		if (player == 1)
		{
			P1Score += 1;
			P1MadeInARow++;
			P1OnFire = P1MadeInARow >= 3;
		}
		else
		{
			P2Score += 1;
			P2MadeInARow++;
			P2OnFire = P2MadeInARow >= 3;
		}

		countShot(player, true);
		showScores();

		// GameManager stops play when the clock runs out, so a basket without gameStart fell in
		// clutch time.
		if ((gameManager.gameMode == GameManager.GameMode.timed || gameManager.gameMode == GameManager.GameMode.knockout) && !gameManager.gameStart)
		{
			unlockAchievement(GPGSIds.achievement_at_the_buzzer);
		}

		if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.timed || gameManager.gameMode == GameManager.GameMode.trickshot)
		{
			int highScore = ObscuredPrefs.GetInt(gameManager.gameMode + "HighScore");

			if (myRivalScore() == highScore && !tiedHighScore)
			{
				tiedHighScore = true;
				TiedHighScore(highScore);
			}
			else if (myRivalScore() > highScore && !newHighScore)
			{
				newHighScore = true;
				NewHighScore(myRivalScore());
			}
		}

		if (gameManager.gameMode == GameManager.GameMode.trickshot)
		{
			trickShotMenu.SetActive(true);
			gameManager.replayShotButton.SetActive(true);
			TrickShotAttempt(0);
		}
		else if (gameManager.gameMode == GameManager.GameMode.tutorial && player == gameManager.myRival.player)
		{
			tutorialStage++;

			// The timing shot is taught after the first basket.
			if (tutorialStage == 1)
			{
				gameManager.myRival.freeAim = false;
			}

			TutorialProgress(tutorialStage);

			if (tutorialStage < 3)
			{
				gameManager.menu.showTutorial();
			}
		}
		else if (gameManager.gameMode == GameManager.GameMode.horse)
		{
			horseShot(player, true);
		}
	}

	private void shotMissed(int player)
	{
		if (player == 1)
		{
			P1MadeInARow = 0;
			P1OnFire = false;
		}
		else
		{
			P2MadeInARow = 0;
			P2OnFire = false;
		}

		countShot(player, false);

		if (gameManager.gameMode == GameManager.GameMode.trickshot)
		{
			ResetRecording(0);
			trickShotMisses++;

			if (trickShotMisses == 3)
			{
				TrickShotAttempt(1);
			}
		}
		else if (gameManager.gameMode == GameManager.GameMode.horse)
		{
			horseShot(player, false);
		}
	}

	/// <summary>
	/// Called when a HORSE ball ends, while its shooter is still the one on court.
	/// </summary>
	private void horseShot(int player, bool made)
	{
		// The challenge menu's choice pauses play: a ball that ends while it waits changes nothing.
		if (horseChallengeMenu.activeSelf)
		{
			return;
		}

		if (provingShot || retryingShot)
		{
			bool proved = provingShot;
			int challengedPlayer = P1ShotChallenge ? 1 : 2;
			provingShot = false;
			retryingShot = false;
			P1ShotChallenge = false;
			P2ShotChallenge = false;
			// ShootBasketball plays these shots at half speed.
			Time.timeScale = 1;

			// The challenged side takes a letter when the setter proves the shot or the retry
			// misses.
			if (proved == made && giveLetter(challengedPlayer))
			{
				return;
			}

			if (proved)
			{
				NewShot(true);
			}
			else
			{
				SwitchTurns(false);
			}
		}
		else if (shotMatch)
		{
			shotMatch = false;

			if (made)
			{
				SwitchTurns(false);
			}
			else
			{
				P1ShotChallenge = player == 1;
				P2ShotChallenge = player == 2;
				horseChallengeMenu.SetActive(true);
				Challenge(true);
			}
		}
		else
		{
			shotMatch = made;
			SwitchTurns(made);
		}

		ShootBasketball shooter = gameManager.myRival.gameObject.activeSelf ? gameManager.myRival : gameManager.player2;

		if (!shooter.isAI)
		{
			if (shotMatch)
			{
				gameManager.replayShotButton.SetActive(true);
			}
			else if (!P1ShotChallenge && !P2ShotChallenge)
			{
				gameManager.moveButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Returns true when the letter spells the whole word, which ends the game.
	/// </summary>
	private bool giveLetter(int player)
	{
		if (player == 1)
		{
			P1Letters++;
		}
		else
		{
			P2Letters++;
		}

		showScores();

		if (P1Letters == horseWord().Length || P2Letters == horseWord().Length)
		{
			P1Victory(P2Letters == horseWord().Length);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Chosen on the challenge menu (or by the CPU): the setter shoots the missed shot again.
	/// </summary>
	public void proveShot()
	{
		provingShot = true;
		horseChallengeMenu.SetActive(false);
		SwitchTurns(false);
	}

	/// <summary>
	/// Chosen on the challenge menu (or by the CPU): the matcher tries the shot once more.
	/// </summary>
	public void retryShot()
	{
		retryingShot = true;
		horseChallengeMenu.SetActive(false);
	}

	/// <summary>
	/// The trick shot menu's button: the next attempt starts in a fresh recording.
	/// </summary>
	public void nextTrickShot()
	{
		gameManager.audioManager.buttonClickSFX.Play();
		trickShotMenu.SetActive(false);
		gameManager.moveButton.SetActive(true);
		ResetRecording(0);
	}

	/// <summary>
	/// The HORSE length setting; the pigMode key is present for PIG.
	/// </summary>
	public void togglePigMode()
	{
		gameManager.audioManager.buttonClickSFX.Play();

		if (pigMode)
		{
			PlayerPrefs.DeleteKey("pigMode");
			horseModeText.text = "LENGTH: HORSE";
			pigMode = false;
		}
		else
		{
			PlayerPrefs.SetInt("pigMode", 1);
			horseModeText.text = "LENGTH: PIG";
			pigMode = true;
		}
	}

	private void resetGame()
	{
		P1Score = 0;
		P2Score = 0;
		P1OnFire = false;
		P2OnFire = false;
		P1MadeInARow = 0;
		P2MadeInARow = 0;
		P1Letters = 0;
		P2Letters = 0;
		trickShotMisses = 0;
		tutorialStage = 0;
		tiedHighScore = false;
		newHighScore = false;
		provingShot = false;
		retryingShot = false;
		shotMatch = false;
		P1ShotChallenge = false;
		P2ShotChallenge = false;
		trickShotMenu.SetActive(false);
		gameManager.replayShotButton.SetActive(false);
		horseChallengeMenu.SetActive(false);
		showScores();
	}

	private void endGame()
	{
		int score = myRivalScore();
		PlayerPrefs.SetInt("pointsTotal", PlayerPrefs.GetInt("pointsTotal") + score);

		if (gameManager.gameMode == GameManager.GameMode.knockout || gameManager.gameMode == GameManager.GameMode.horse)
		{
			bool won;

			if (gameManager.gameMode == GameManager.GameMode.horse)
			{
				won = (gameManager.myRival.player == 1 ? P1Letters : P2Letters) < horseWord().Length;
				// In HORSE the XP are the letters MyRival gave.
				score = gameManager.myRival.player == 1 ? P2Letters : P1Letters;
			}
			else
			{
				won = score > (gameManager.myRival.player == 1 ? P2Score : P1Score);
			}

			string recordKey = won ? "careerWins" : "careerLosses";
			PlayerPrefs.SetInt(recordKey, PlayerPrefs.GetInt(recordKey) + 1);
		}

		if (gameManager.gameMode != GameManager.GameMode.horse && score > ObscuredPrefs.GetInt(gameManager.gameMode + "HighScore"))
		{
			ObscuredPrefs.SetInt(gameManager.gameMode + "HighScore", score);

			if (gameManager.gameMode == GameManager.GameMode.streak)
			{
				postHighScore(score, GPGSIds.leaderboard_streak);
			}
			else if (gameManager.gameMode == GameManager.GameMode.timed)
			{
				postHighScore(score, GPGSIds.leaderboard_timed);
			}
			else if (gameManager.gameMode == GameManager.GameMode.trickshot)
			{
				postHighScore(score, GPGSIds.leaderboard_trick_shot);
			}
			else
			{
				postHighScore(score, GPGSIds.leaderboard_knockout_high_score);
			}
		}

		AddXP(score);
		setMetaData("score", score);
	}

	/// <summary>
	/// One-shooter modes show the mode's high score on the left, under "HI", and MyRival's score
	/// on the right, under the team name; HORSE shows each side's letters.
	/// </summary>
	private void showScores()
	{
		if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.timed || gameManager.gameMode == GameManager.GameMode.trickshot)
		{
			P1ScoreText.text = ObscuredPrefs.GetInt(gameManager.gameMode + "HighScore").ToString();
			P2ScoreText.text = myRivalScore().ToString();
		}
		else if (gameManager.gameMode == GameManager.GameMode.horse)
		{
			P1ScoreText.text = horseWord().Substring(0, P1Letters);
			P2ScoreText.text = horseWord().Substring(0, P2Letters);
		}
		else
		{
			P1ScoreText.text = P1Score.ToString();
			P2ScoreText.text = P2Score.ToString();
		}
	}

	/// <summary>
	/// Career shot stats count MyRival's shots only.
	/// </summary>
	private void countShot(int player, bool made)
	{
		if (player == gameManager.myRival.player)
		{
			PlayerPrefs.SetFloat("careerShotAttempts", PlayerPrefs.GetFloat("careerShotAttempts") + 1);
			PlayerPrefs.SetFloat("careerShotsMade", PlayerPrefs.GetFloat("careerShotsMade") + (made ? 1 : 0));
		}
	}

	private int myRivalScore()
	{
		return gameManager.myRival.player == 1 ? P1Score : P2Score;
	}

	private string horseWord()
	{
		return pigMode ? "PIG" : "HORSE";
	}
}
