/*
 * Switches menu and in-game overlay screens by toggling GameObjects in response to button presses
 * and to static events from GameManager, Clock, LevelDisplay and Scoreboard. It subscribes to
 * these in OnEnable and unsubscribes in OnDisable. Button handlers raise this class's own static
 * events so other listeners can set up the chosen mode. menuState is set to 0 at the main menu, 1
 * on first-level screens, 2 on screens opened from those, 3 for player editing and 4 in the
 * post-game card shop; unlockCards branches on it. The first-run tutorial depends on the
 * tutorialCompleted PlayerPrefs key and on tutorialProgress, which Scoreboard reports.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public GameManager gameManager;
	public AudioManager audioManager;

	public GameObject mainMenuScreen;
	public GameObject gameModes;
	public GameObject editMyRivalScreen;
	public GameObject myRivalLevel;
	public GameObject myRivalStats;
	public GameObject myRivalButtons;
	public GameObject editTeamColorsScreen;
	public GameObject cardShopScreen;
	public GameObject editP1Screen;
	public GameObject editP2Screen;
	public GameObject gameSettings;
	public GameObject nextQuarterScreen;
	public GameObject gameOverScreen;
	public GameObject nextCredit;
	public GameObject pauseButton;
	public GameObject pauseScreen;
	public GameObject gameOptions;
	public GameObject tutorialScreen;
	public GameObject freeAimTutorial;
	public GameObject timingTutorial;
	public GameObject movementTutorial;
	public GameObject tutorialComplete;
	public GameObject closeTutorialButton;
	public GameObject creditsScreen;
	public GameObject gameUI;
	public GameObject confirmButton;
	public GameObject backButton;
	public GameObject toggleTutorialButton;
	public GameObject helpButton;
	public GameObject closeArrow;

	/// <summary>
	/// Set once the close-arrow hint has appeared, or once the tutorial is closed at progress 0, so
	/// the hint is shown at most once.
	/// </summary>
	bool arrowShown;
	public Text tutorialPage;

	[HideInInspector]
	public int menuState;
	/// <summary>
	/// Last value sent by Scoreboard.TutorialProgress; 0 to 2 choose which controls and page show,
	/// and 3 opens the completion screen.
	/// </summary>
	int tutorialProgress;

	/// <summary>
	/// These static events are invoked without a null check, so each needs a subscriber before the
	/// button that raises it is pressed.
	/// </summary>
	public static event GameModes Practice;
	public static event GameModes Streak;
	public static event GameModes Timed;
	public static event GameModes TrickShot;
	public static event GameModes Knockout;
	public static event GameModes Horse;
	public static event GameModes GameOver;
	public static event GameModes Tutorial;
	public static event GameModes Options;
	public static event Achievement unlockAchievement;

	public delegate void Achievement (string achievementID);
	public delegate void GameModes ();

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable; an added event needs both, or a
	/// disabled menu would keep reacting.
	/// </summary>
	void OnEnable()
	{
		Clock.clockHasExpired += hideUI;
		GameManager.StartGame += startGame;
		GameManager.EndPeriod += endPeriod;
		GameManager.EndGame += endGame;
		GameManager.QuitGame += quitGame;
		GameManager.ResetGame += resetTutorial;
		GameManager.Paused += paused;
		GameManager.Unpaused += unpaused;
		GameManager.EditMyRival += editMyRival;
		GameManager.EditMyRivalFeatures += editMyRivalFeatures;
		GameManager.EditTeamColors += editTeamColors;
		GameManager.UnlockCards += unlockCards;
		GameManager.EditPlayer1 += editPlayer1;
		GameManager.EditPlayer2 += editPlayer2;
		LevelDisplay.LevelComplete += gameOver;
		Scoreboard.TutorialProgress += updateTutorial;
	}
	void OnDisable()
	{
		Clock.clockHasExpired -= hideUI;
		GameManager.StartGame -= startGame;
		GameManager.EndPeriod -= endPeriod;
		GameManager.EndGame -= endGame;
		GameManager.QuitGame -= quitGame;
		GameManager.ResetGame -= resetTutorial;
		GameManager.Paused -= paused;
		GameManager.Unpaused -= unpaused;
		GameManager.EditMyRival -= editMyRival;
		GameManager.EditMyRivalFeatures -= editMyRivalFeatures;
		GameManager.EditTeamColors -= editTeamColors;
		GameManager.UnlockCards -= unlockCards;
		GameManager.EditPlayer1 -= editPlayer1;
		GameManager.EditPlayer2 -= editPlayer2;
		LevelDisplay.LevelComplete -= gameOver;
		Scoreboard.TutorialProgress -= updateTutorial;
	}

	/// <summary>
	/// Hides every overlay; mainMenuScreen, gameOptions and gameUI keep whatever state the scene
	/// gives them.
	/// </summary>
	void Start()
	{
		// Initialize game UI
		gameModes.SetActive(false);

		editMyRivalScreen.SetActive(false);
		editTeamColorsScreen.SetActive(false);
		cardShopScreen.SetActive(false);

		editP1Screen.SetActive(false);
		editP2Screen.SetActive(false);

		gameSettings.SetActive(false);

		nextQuarterScreen.SetActive(false);
		gameOverScreen.SetActive(false);
		nextCredit.SetActive(false);

		pauseButton.SetActive(false);
		pauseScreen.SetActive(false);

		freeAimTutorial.SetActive(false);
		timingTutorial.SetActive(false);
		movementTutorial.SetActive(false);
		tutorialComplete.SetActive(false);
		tutorialScreen.SetActive(false);

		creditsScreen.SetActive(false);

		confirmButton.SetActive(false);
		backButton.SetActive(false);
		helpButton.SetActive(false);
		closeArrow.SetActive(false);
	}

	/// <summary>
	/// Without the tutorialCompleted key, Play goes straight into the tutorial instead of mode
	/// selection.
	/// </summary>
	public void playButtonPressed()
	{
		audioManager.buttonClickSFX.Play();

		if (!PlayerPrefs.HasKey("tutorialCompleted"))
		{
			mainMenuScreen.SetActive(false);
			// Tutorial is raised before showTutorial, which reads the rival and game mode on
			// gameManager to pick its first page.
			Tutorial();
			showTutorial();
			toggleTutorialButton.SetActive(false);
		}

		else
		{
			mainMenuScreen.SetActive(false);
			gameModes.SetActive(true);
			backButton.SetActive(true);
			menuState = 1;
			unlockAchievement ("ACHIEVEMENT_ID_PLACEHOLDER");
		}
	}

	public void optionsButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		mainMenuScreen.SetActive(false);
		gameOptions.SetActive(true);
		backButton.SetActive(true);
		Options();
		menuState = 1;
	}

	public void customizedButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		mainMenuScreen.SetActive(false);
		confirmButton.SetActive(true);
		backButton.SetActive(true);
		menuState = 1;
	}

	/// <summary>
	/// Each mode button follows the same steps: hide the mode list, show settings and confirm,
	/// raise the mode's event, then set menuState to 2.
	/// </summary>
	public void streakButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		Streak();
		menuState = 2;
	}

	public void timedButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		Timed();
		menuState = 2;
	}

	public void trickShotButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		TrickShot();
		menuState = 2;
	}

	public void practiceButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		Practice();
		menuState = 2;
	}

	public void knockoutButtonPressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		Knockout();
		menuState = 2;
	}

	public void horseModePressed()
	{
		audioManager.buttonClickSFX.Play();
		gameModes.SetActive(false);
		confirmButton.SetActive(true);
		gameSettings.SetActive(true);
		Horse();
		menuState = 2;
	}

	/// <summary>
	/// On clock expiry only the pause button is removed, so play cannot be paused after time runs
	/// out.
	/// </summary>
	void hideUI()
	{
		pauseButton.SetActive(false);
	}

	/// <summary>
	/// Clears every menu and result overlay so only the in-game UI remains.
	/// </summary>
	void startGame()
	{
		pauseScreen.SetActive(false);
		gameUI.SetActive(true);
		nextQuarterScreen.SetActive(false);
		gameOverScreen.SetActive(false);
		nextCredit.SetActive(false);
		gameSettings.SetActive(false);
		confirmButton.SetActive(false);
		backButton.SetActive(false);
	}

	void endPeriod()
	{
		nextQuarterScreen.SetActive(true);
	}

	void endGame()
	{
		// With the rival active, the game-over screen comes from LevelDisplay.LevelComplete
		// instead, so it is not shown twice.
		if(!gameManager.myRival.gameObject.activeSelf)
		{
			gameOver();
		}
	}

	void gameOver()
	{
		gameManager.commentaryBubble.SetActive(false);
		gameOverScreen.SetActive(true);
					
		// The next-credit screen appears only in rival play.
		if(gameManager.myRival.gameObject.activeSelf)
		{
			nextCredit.SetActive(true);
		}

		GameOver();
	}

	void quitGame()
	{
		pauseButton.SetActive(false);
		pauseScreen.SetActive(false);
		nextQuarterScreen.SetActive(false);
		gameOverScreen.SetActive(false);
		nextCredit.SetActive(false);

		// Quitting the tutorial marks it completed and lands on the mode list, so the next Play
		// skips the tutorial.
		if(gameManager.gameMode != GameManager.GameMode.tutorial)
		{
			mainMenuScreen.SetActive(true);
			menuState = 0;
		}

		else
		{
			closeTutorialButton.SetActive(true);
			gameModes.SetActive(true);
			backButton.SetActive(true);
			tutorialScreen.SetActive(false);
			menuState = 1;
			PlayerPrefs.SetInt("tutorialCompleted", 1);
		}
	}

	void paused()
	{
		gameUI.SetActive(false);
		pauseScreen.SetActive(true);
	}

	void unpaused()
	{
		pauseScreen.SetActive(false);
		gameUI.SetActive(true);
	}

	void editPlayer1()
	{
		gameSettings.SetActive(false);
		confirmButton.SetActive(false);
		menuState = 3;
	}
	
	void editPlayer2()
	{
		gameSettings.SetActive(false);
		confirmButton.SetActive(false);
		menuState = 3;
	}

	void editMyRival()
	{
		editMyRivalScreen.SetActive(true);
		mainMenuScreen.SetActive(false);
		backButton.SetActive(true);
		menuState = 1;
	}

	void editMyRivalFeatures()
	{
		myRivalLevel.SetActive(false);
		myRivalStats.SetActive(false);
		myRivalButtons.SetActive(false);
		menuState = 2;
	}

	void editTeamColors()
	{
		editTeamColorsScreen.SetActive(true);
		myRivalButtons.SetActive(false);
		menuState = 2;
	}

	/// <summary>
	/// From the rival screen (menuState 1) the shop opens over it. Otherwise it opens after a game:
	/// the in-game UI is hidden, the second player too in knockout or horse, and the rival is reset
	/// to x = −3.25 at unit scale.
	/// </summary>
	void unlockCards()
	{
		if(menuState == 1)
		{
			cardShopScreen.SetActive(true);
			myRivalLevel.SetActive(false);
			myRivalStats.SetActive(false);
			myRivalButtons.SetActive(false);
			menuState = 2;
		}

		else
		{
			cardShopScreen.SetActive(true);
			gameOverScreen.SetActive(false);
			gameUI.SetActive(false);
			gameManager.scoreboardDisplay.SetActive(false);
			
			if(gameManager.gameMode == GameManager.GameMode.knockout || gameManager.gameMode == GameManager.GameMode.horse)
			{
				gameManager.player2.gameObject.SetActive(false);
			}
			
			gameManager.P1Spotlight.SetActive(true);
			gameManager.myRival.transform.position = new Vector3(-3.25f, 0, 0);
			gameManager.myRival.transform.localScale = new Vector3(1, 1, 1);
			backButton.SetActive(true);
			menuState = 4;
		}
	}

	/// <summary>
	/// Picks the first page from the rival's aim style, or from the mode in knockout or horse; in
	/// other cases the pages keep their current state. On a first run it also stops play and may
	/// show the hint arrow or jump to the movement page.
	/// </summary>
	public void showTutorial()
	{
		audioManager.buttonClickSFX.Play();
		tutorialScreen.SetActive(true);

		if(gameManager.myRival.gameObject.activeSelf)
		{
			if(gameManager.myRival.freeAim)
			{
				freeAimTutorial.SetActive(true);
				timingTutorial.SetActive(false);
				tutorialPage.text = "1/3";
			}

			else if(!gameManager.myRival.freeAim)
			{
				timingTutorial.SetActive(true);
				freeAimTutorial.SetActive(false);
				tutorialPage.text = "2/3";
			}
		}

		else if(gameManager.gameMode == GameManager.GameMode.knockout)
		{
			timingTutorial.SetActive(true);
			freeAimTutorial.SetActive(false);
			tutorialPage.text = "2/3";
		}

		else if(gameManager.gameMode == GameManager.GameMode.horse)
		{
			freeAimTutorial.SetActive(true);
			timingTutorial.SetActive(false);
			tutorialPage.text = "1/3";
		}

		pauseScreen.SetActive(false);
		pauseButton.SetActive(false);

		if(!PlayerPrefs.HasKey("tutorialCompleted"))
		{
			gameManager.gameStart = false;
			helpButton.SetActive(false);

			// At the start of a first run the close-arrow hint appears after 3 seconds.
			if(tutorialProgress == 0 && !arrowShown)
			{
				StartCoroutine(displayArrow(3));
			}
			// At progress 2, the movement controls are hidden and only the movement page shows.
			if(tutorialProgress == 2)
			{
				toggleTutorialButton.SetActive(true);
				gameManager.moveButton.SetActive(false);
				gameManager.shotTypeButton.SetActive(false);
				gameManager.myRival.shotPowerMeter.SetActive(false);
				gameManager.myRival.shotAngleArrow.SetActive(false);
				freeAimTutorial.SetActive(false);
				timingTutorial.SetActive(false);
				movementTutorial.SetActive(true);
				tutorialPage.text = "3/3";
			}
		}

		else
		{
			toggleTutorialButton.SetActive(true);
		}
	}

	IEnumerator displayArrow(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		// Checked again after the wait, because closeTutorial may have set arrowShown during those
		// 3 seconds.
		if(!arrowShown)
		{
			closeArrow.SetActive(true);
			arrowShown = true;
			closeArrow.GetComponent<Animator>().Play("UI_arrow");
		}
	}

	public void showMovementTutorial()
	{
		audioManager.buttonClickSFX.Play();
		freeAimTutorial.SetActive(false);
		timingTutorial.SetActive(false);
		movementTutorial.SetActive(true);

		// On a first run the game stays stopped and the shot meter and arrow are hidden behind the
		// page.
		if(!PlayerPrefs.HasKey("tutorialCompleted"))
		{
			gameManager.gameStart = false;
			helpButton.SetActive(false);
			gameManager.myRival.shotPowerMeter.SetActive(false);
			gameManager.myRival.shotAngleArrow.SetActive(false);
			tutorialPage.text = "3/3";
		}
	}

	/// <summary>
	/// Pages cycle backward: free aim to movement, movement to timing, timing to free aim.
	/// Whichever page is active decides the step, and no active page counts as movement.
	/// </summary>
	public void pageBackward()
	{
		audioManager.buttonClickSFX.Play();

		if(freeAimTutorial.activeSelf)
		{
			freeAimTutorial.SetActive(false);
			movementTutorial.SetActive(true);
			tutorialPage.text = "3/3";
		}

		else if(timingTutorial.activeSelf)
		{
			timingTutorial.SetActive(false);
			freeAimTutorial.SetActive(true);
			tutorialPage.text = "1/3";
		}

		else
		{
			movementTutorial.SetActive(false);
			timingTutorial.SetActive(true);
			tutorialPage.text = "2/3";
		}
	}

	/// <summary>
	/// Pages cycle forward: free aim to timing, timing to movement, movement back to free aim.
	/// </summary>
	public void pageForward()
	{
		audioManager.buttonClickSFX.Play();

		if(freeAimTutorial.activeSelf)
		{
			freeAimTutorial.SetActive(false);
			timingTutorial.SetActive(true);
			tutorialPage.text = "2/3";
		}

		else if(timingTutorial.activeSelf)
		{
			timingTutorial.SetActive(false);

			movementTutorial.SetActive(true);
			tutorialPage.text = "3/3";
		}

		else
		{
			movementTutorial.SetActive(false);
			freeAimTutorial.SetActive(true);
			tutorialPage.text = "1/3";
		}
	}

	public void closeTutorial()
	{
		audioManager.buttonClickSFX.Play();
		freeAimTutorial.SetActive(false);
		timingTutorial.SetActive(false);
		movementTutorial.SetActive(false);
		tutorialComplete.SetActive(false);
		tutorialScreen.SetActive(false);

		// Once the tutorial is complete, it can only be opened from pause, so closing it returns
		// to the pause screen.
		if(PlayerPrefs.HasKey("tutorialCompleted"))
		{
			pauseScreen.SetActive(true);
			pauseButton.SetActive(true);
		}

		else
		{
			// On a first run, closing resumes time and play and restores the controls unlocked by
			// the current progress.
			Time.timeScale = 1;
			gameManager.gameStart = true;
			helpButton.SetActive(true);

			// Marking the arrow as shown keeps a pending displayArrow from showing it later.
			if(tutorialProgress == 0)
			{
				closeArrow.SetActive(false);
				arrowShown = true;
			}
			
			if(tutorialProgress == 1)
			{
				gameManager.myRival.shotPowerMeter.SetActive(true);
				gameManager.myRival.shotAngleArrow.SetActive(true);
			}
			
			if(tutorialProgress == 2)
			{
				gameManager.moveButton.SetActive(true);
				gameManager.shotTypeButton.SetActive(true);
				gameManager.myRival.shotPowerMeter.SetActive(true);
				gameManager.myRival.shotAngleArrow.SetActive(true);
			}
		}
	}

	void updateTutorial(int progress)
	{
		tutorialProgress = progress;

		// Progress 3 ends the tutorial: play stops, the completion screen opens and the
		// achievement is unlocked.
		if(tutorialProgress == 3)
		{
			tutorialScreen.SetActive(true);
			tutorialComplete.SetActive(true);
			helpButton.SetActive(false);
			gameManager.moveButton.SetActive(false);
			gameManager.shotTypeButton.SetActive(false);
			toggleTutorialButton.SetActive(false);
			closeTutorialButton.SetActive(false);
			gameManager.gameStart = false;
			unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
		}
	}

	void resetTutorial()
	{
		// A restart during the first run reopens the tutorial with the movement and completion
		// pages hidden and the shot meter and arrow off again.
		if(!PlayerPrefs.HasKey("tutorialCompleted"))
		{
			mainMenuScreen.SetActive(false);
			showTutorial();
			movementTutorial.SetActive(false);
			tutorialComplete.SetActive(false);
			toggleTutorialButton.SetActive(false);
			
			gameManager.myRival.shotPowerMeter.SetActive(false);
			gameManager.myRival.shotAngleArrow.SetActive(false);
			closeTutorialButton.SetActive(true);
		}
		
		else
		{
			gameUI.SetActive(true);
		}
	}

	/// <summary>
	/// showCredits and closeCredits are a pair: each swaps the credits screen with the options
	/// screen and the back button.
	/// </summary>
	public void showCredits()
	{
		creditsScreen.SetActive(true);
		gameOptions.SetActive(false);
		backButton.SetActive(false);
		audioManager.buttonClickSFX.Play();
	}

	public void closeCredits()
	{
		creditsScreen.SetActive(false);
		gameOptions.SetActive(true);
		backButton.SetActive(true);
		audioManager.buttonClickSFX.Play();
	}
}
