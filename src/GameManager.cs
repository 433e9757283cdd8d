/*
 * Runs the match flow of a basketball game: mode handlers wired to Menu events place one or two
 * shooters (myRival and player2) on sides, set team names, lock state and UI, and the start,
 * rematch, pause, back and quit handlers move between menu and live play. Game phases are
 * broadcast through static GameStates events that other components subscribe to, while this class
 * listens to Menu, Clock, Basketball, Scoreboard and name events that are added in OnEnable and
 * removed in OnDisable. ballsActive counts balls in flight and gates clock expiry: clutchTime
 * slows time until every ball has landed, then ends the period or the game. In horse mode the two
 * shooters take turns by being activated and deactivated, and AIShoot coroutines, tracked in co,
 * play the computer's turns.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public AudioManager audioManager;
	public Menu menu;
	public TeamSelection P2Selection;

	/// <summary>
	/// The Menu handlers below set this before StartGameButtonPressed or rematchButtonPressed runs,
	/// and most branches in this class switch on it.
	/// </summary>
	public enum GameMode { practice, streak, timed, trickshot, knockout, horse, tutorial, pepperrock }
	[HideInInspector]
	public GameMode gameMode = GameMode.practice;
	[HideInInspector]
	public string userName = "PLAYER";
	/// <summary>
	/// Number of knockout periods. changePeriodAmount cycles it 1 → 2 → 4 → 1, and clutchTime has
	/// branches for exactly these three values.
	/// </summary>
	private int quarters = 1;
	/// <summary>
	/// 1-based period index. nextQuarter increments it only while currentOT is 0, and rematch and
	/// quit reset it to 1.
	/// </summary>
	private int currentQuarter = 1;
	/// <summary>
	/// Static phase events that other components subscribe to. The handlers below raise them
	/// directly, in the order each handler's steps list them.
	/// </summary>
	public static event GameStates StartGame;
	public static event GameStates StartClock;
	public static event GameStates ResetGame;
	public static event GameStates NextQuarter;
	public static event GameStates EndPeriod;
	public static event GameStates EndGame;
	public static event GameStates QuitGame;
	public static event GameStates Paused;
	public static event GameStates Unpaused;
	public static event GameStates EditPlayer1;
	public static event GameStates EditPlayer2;
	public static event GameStates EditMyRival;
	public static event GameStates EditMyRivalFeatures;
	public static event GameStates EditTeamColors;
	public static event GameStates UnlockCards;
	public static event GameStates SwitchSides;
	public static event GameStates ReplayShot;
	public static event GameStates EndReplay;
	/// <summary>
	/// Signature shared by every phase event above: no arguments and no result.
	/// </summary>
	public delegate void GameStates();

	public GameObject mainTitle;
	public GameObject loadingText;
	
	/// <summary>
	/// Primary shooter, active in every mode. Its player field (1 or 2) gives the side it occupies,
	/// and in knockout and horse player2 takes the opposite side.
	/// </summary>
	public ShootBasketball myRival;
	public GameObject myRivalLevel;
	public GameObject myRivalCredits;
	public Text TeamNameDisplay1;
	public Text TeamNameDisplay2;
	/// <summary>
	/// Second shooter, used only by knockout and horse. Its ball set is created in loadBasketballs
	/// and destroyed in destroyBasketballs.
	/// </summary>
	public ShootBasketball player2;
	public GameObject P1Spotlight;
	public GameObject P2Spotlight;
	public GameObject p1UI;
	public GameObject p2UI;
	public GameObject moveButton;
	public GameObject shotTypeButton;
	public GameObject replayShotButton;
	public GameObject replayIndicator;
	public Commentary commentary;
	public GameObject commentaryBubble;
	public Text commentaryText;
	public Text P1UserName;
	public Text P2UserName;
	/// <summary>
	/// Filled by the EditPlayerName events and copied into the name labels each time showUI runs.
	/// </summary>
	private string P1Name;
	private string P2Name;
	public Text P1KnockoutControl;
	public Text P2KnockoutControl;
	public Text P1HorseControl;
	public Text P2HorseControl;

	public Scoreboard scoreboard;
	public GameObject scoreboardDisplay;
	public SpriteRenderer background;
	public Sprite menuBG;
	public Sprite altGameBG;
	public GameObject spectators;
	/// <summary>
	/// Knockout overtime count. Each tied final period increments it, and the label becomes its
	/// value plus "OT", e.g. "2OT" after the second tie.
	/// </summary>
	private int currentOT;
	public Text currentQuarterText;
	public Text quarterAmountText;
	public Text victoryText;

	[HideInInspector]
	public int ballsActive;
	[HideInInspector]
	public bool countDownStart;
	/// <summary>
	/// Seconds left on the pre-game countdown. Only Update lowers it, and countDown sets it back to
	/// 3 when it finishes.
	/// </summary>
	private float countDownSeconds = 3.0f;
	[HideInInspector]
	public bool gameStart;

	[HideInInspector]
	public bool editPlayer;

	public GameObject countDownDisplay;
	public Text countDownText;
	public Image pauseButtonImage;
	public Sprite pauseButtonSprite;
	public Sprite resumeButtonSprite;
	public Image editP1Button;
	public Image editP2Button;
	public GameObject P1CycleForward;
	public GameObject P1CycleBackward;
	public GameObject P2CycleForward;
	public GameObject P2CycleBackward;
	public Sprite editLocked;
	public Sprite editUnlocked;
	public GameObject lockedText;

	public HorseShots horseShots;
	/// <summary>
	/// A 0 or 1 drawn in challengeAI, then read again inside AIShoot to choose between the prove
	/// path and the retry path.
	/// </summary>
	private int tempChallenge;
	/// <summary>
	/// Handle to the latest AIShoot coroutine. Each new AI turn overwrites it, so rematch and quit
	/// can stop only the most recent one.
	/// </summary>
	private Coroutine co;
	/// <summary>
	/// Handle to clutchTime, kept so rematch and quit can stop it before they reset the game.
	/// </summary>
	private Coroutine clutch;

	/// <summary>
	/// Each subscription here is matched by a removal in OnDisable. Without that removal, a static
	/// event would keep calling this object after it is disabled.
	/// </summary>
	private void OnEnable()
	{
		Menu.Timed += timedButtonPressed;
		Menu.Streak += streakButtonPressed;
		Menu.TrickShot += trickShotButtonPressed;
		Menu.Knockout += knockoutButtonPressed;
		Menu.Horse += horseButtonPressed;
		Menu.Practice += practiceButtonPressed;
		Menu.Tutorial += StartTutorial;

		Clock.clockHasExpired += clockExpired;

		Basketball.ShotReleased += addBall;
		// ShotMissed also goes to endStreak below. In streak mode a miss both lowers the in-flight
		// count and ends the game.
		Basketball.ShotMissed += minusBall;
		// A make at either hoop also counts as a landed ball for the in-flight count.
		Basketball.P1HoopShotMade += minusBall;
		Basketball.P2HoopShotMade += minusBall;
		Basketball.ShotMissed += endStreak;
		Basketball.EndReplay += endReplay;

		Scoreboard.SwitchTurns += switchTurns;
		Scoreboard.P1Victory += endHorse;
		Scoreboard.NewShot += newShotAI;
		Scoreboard.Challenge += challengeAI;
		Scoreboard.TrickShotAttempt += trickShotProgress;

		EditPlayerName.SendP1Name += updateP1Name;
		EditPlayerName.SendP2Name += updateP2Name;
		GooglePlayFunctions.UpdateUserName += updateUserName;
		GooglePlayFunctions.signedIn += updateUserName;

		TeamSelection.UpdateTeam += updateEditButton;
	}

	private void OnDisable()
	{
		Menu.Timed -= timedButtonPressed;
		Menu.Streak -= streakButtonPressed;
		Menu.TrickShot -= trickShotButtonPressed;
		Menu.Knockout -= knockoutButtonPressed;
		Menu.Horse -= horseButtonPressed;
		Menu.Practice -= practiceButtonPressed;
		Menu.Tutorial -= StartTutorial;

		Clock.clockHasExpired -= clockExpired;

		Basketball.ShotReleased -= addBall;
		Basketball.ShotMissed -= minusBall;
		Basketball.P1HoopShotMade -= minusBall;
		Basketball.P2HoopShotMade -= minusBall;
		Basketball.ShotMissed -= endStreak;
		Basketball.EndReplay -= endReplay;

		Scoreboard.SwitchTurns -= switchTurns;
		Scoreboard.P1Victory -= endHorse;
		Scoreboard.NewShot -= newShotAI;
		Scoreboard.Challenge -= challengeAI;
		Scoreboard.TrickShotAttempt -= trickShotProgress;

		EditPlayerName.SendP1Name -= updateP1Name;
		EditPlayerName.SendP2Name -= updateP2Name;
		GooglePlayFunctions.UpdateUserName -= updateUserName;
		GooglePlayFunctions.signedIn -= updateUserName;

		TeamSelection.UpdateTeam -= updateEditButton;
	}

	private void Awake()
	{
		// Sets the frame-rate cap before any Start method runs.
		Application.targetFrameRate = 60;
	}

	/// <summary>
	/// Hides every gameplay object so the scene opens on the loading text, starts the delayed title
	/// reveal, and gives myRival its ball set.
	/// </summary>
	private void Start()
	{
		loadGame();
		hideUI();
		myRival.gameObject.SetActive(false);
		myRivalLevel.SetActive(false);
		myRivalCredits.SetActive(false);
		player2.gameObject.SetActive(false);
		P1Spotlight.SetActive(false);
		P2Spotlight.SetActive(false);
		scoreboardDisplay.SetActive(false);
		countDownDisplay.SetActive(false);
		commentaryBubble.SetActive(false);
		spectators.SetActive(false);
		replayShotButton.SetActive(false);
		replayIndicator.SetActive(false);
		lockedText.SetActive(false);

		// A stored flag chooses which basketball prefab myRival receives. reloadBasketballs
		// repeats this same choice later.
		if (ObscuredPrefs.GetInt("MyRivalCTYBasketballMoneyball") == 1)
		{
			myRival.BasketballsInstance = (GameObject)Instantiate(Resources.Load("Basketballs/Moneyballs"));
		}
		else
		{
			myRival.BasketballsInstance = (GameObject)Instantiate(Resources.Load("Basketballs/Orange Basketballs"));
		}
	}

	/// <summary>
	/// Does nothing but animate the countdown label. countDown starts and ends the countdown and
	/// resets the label to "3".
	/// </summary>
	private void Update()
	{
		if (countDownStart)
		{
			// Time.deltaTime is scaled, so with timeScale 0 (paused) the countdown stops. At 60
			// fps each frame takes about 0.0167 s off the remainder.
			countDownSeconds -= Time.deltaTime;

			// The <= 1 test has to come first because any value at or below 1 also passes <= 2.
			// For example, 1.4 shows "1", and 1.9 would wrongly show "2" if the order were
			// reversed.
			if (countDownSeconds <= 1.0f)
			{
				countDownText.text = "1";
			}
			else if (countDownSeconds <= 2.0f)
			{
				countDownText.text = "2";
			}
		}
	}

	private void loadGame()
	{
		StartCoroutine(bootGame(3.0f));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. After the 3-second wait it replaces the loading text with
	/// the title and starts menu music.
	/// </summary>
	IEnumerator bootGame(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		loadingText.SetActive(false);
		mainTitle.SetActive(true);
		audioManager.menuMusic.Play();
	}

	/// <summary>
	/// Raised by Clock when time runs out. Streak ends here only if no ball is in the air. Every
	/// other mode stops play, hides aiming UI and hands over to clutchTime.
	/// </summary>
	private void clockExpired()
	{
		audioManager.buzzerSFX.Play();

		if (gameMode == GameMode.streak)
		{
			if (ballsActive == 0)
			{
				// endStreak ignores its argument, so 0 is only there to match the ShotMissed
				// signature.
				endStreak(0);
			}
		}
		else
		{
			gameStart = false;
			hideUI();
			// Stored in clutch so rematch and quit can cancel the wait.
			clutch = StartCoroutine(clutchTime());
		}
	}

	/// <summary>
	/// Runs the game at half speed until ballsActive falls to 0, so balls released before the
	/// buzzer land before the result is decided. It then restores full speed and settles the
	/// period.
	/// </summary>
	IEnumerator clutchTime()
	{
		Time.timeScale = 0.5f;

		// Yielding null resumes on the next frame, so the count is checked once per frame.
		while (ballsActive != 0)
		{
			yield return null;
		}

		Time.timeScale = 1;

		// Timed mode has one shooter, so it ends with no winner text.
		if (gameMode == GameMode.timed)
		{
			currentQuarterText.text = "FINAL";

			myRivalLevel.SetActive(true);
			myRivalCredits.SetActive(true);

			EndGame();
		}
		else if (gameMode == GameMode.knockout)
		{
			// Knockout settles by period count. Example with quarters = 4: periods 1–3 raise
			// EndPeriod. A tie after period 4 shows "1OT", another tie shows "2OT", and the first
			// period that ends with different scores raises EndGame.
			if (quarters == 1)
			{
				if (scoreboard.P1Score == scoreboard.P2Score)
				{
					// With a single period, currentQuarter is never checked, so a tie goes
					// straight to overtime.
					currentOT++;
					currentQuarterText.text = currentOT.ToString() + "OT";
					EndPeriod();
				}
				else
				{
					currentQuarterText.text = "FINAL";

					if (myRival.gameObject.activeSelf)
					{
						myRivalLevel.SetActive(true);
						myRivalCredits.SetActive(true);
					}

					EndGame();

					// Ties were sent to overtime above, so the scores differ here and a strict >
					// is enough to pick the winner.
					if (scoreboard.P1Score > scoreboard.P2Score)
					{
						victoryText.text = TeamNameDisplay1.text + " WINS!";
					}
					else
					{
						victoryText.text = TeamNameDisplay2.text + " WINS!";
					}
				}
			}
			else if (quarters == 2)
			{
				// With two periods, period 1 always ends with EndPeriod. In overtime
				// currentQuarter stays at 2 because nextQuarter stops incrementing it, so each
				// overtime is treated as a final period.
				if (currentQuarter == 1)
				{
					EndPeriod();
				}
				else if (scoreboard.P1Score == scoreboard.P2Score)
				{
					currentOT++;
					currentQuarterText.text = currentOT.ToString() + "OT";
					EndPeriod();
				}
				else
				{
					currentQuarterText.text = "FINAL";

					if (myRival.gameObject.activeSelf)
					{
						myRivalLevel.SetActive(true);
						myRivalCredits.SetActive(true);
					}

					EndGame();

					if (scoreboard.P1Score > scoreboard.P2Score)
					{
						victoryText.text = TeamNameDisplay1.text + " WINS!";
					}
					else
					{
						victoryText.text = TeamNameDisplay2.text + " WINS!";
					}
				}
			}
			else if (quarters == 4)
			{
				// Periods 1–3 always continue. Period 4 and every overtime after it, where
				// currentQuarter stays 4, are treated as final.
				if (currentQuarter == 1 || currentQuarter == 2 || currentQuarter == 3)
				{
					EndPeriod();
				}
				else if (scoreboard.P1Score == scoreboard.P2Score)
				{
					currentOT++;
					currentQuarterText.text = currentOT.ToString() + "OT";
					EndPeriod();
				}
				else
				{
					currentQuarterText.text = "FINAL";

					if (myRival.gameObject.activeSelf)
					{
						myRivalLevel.SetActive(true);
						myRivalCredits.SetActive(true);
					}

					EndGame();

					if (scoreboard.P1Score > scoreboard.P2Score)
					{
						victoryText.text = TeamNameDisplay1.text + " WINS!";
					}
					else
					{
						victoryText.text = TeamNameDisplay2.text + " WINS!";
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles both ShotMissed and the streak branch of clockExpired, and ignores its argument. It
	/// acts only in streak mode, so misses in other modes reach only minusBall.
	/// </summary>
	private void endStreak(int number)
	{
		if (gameMode == GameMode.streak)
		{
			hideUI();
			menu.pauseButton.SetActive(false);
			commentaryBubble.SetActive(false);
			myRivalLevel.SetActive(true);
			myRivalCredits.SetActive(true);
			gameStart = false;
			EndGame();
		}
	}

	/// <summary>
	/// Raised by Scoreboard.P1Victory, where true names side 1 as winner. Both shooters, which took
	/// turns being hidden during play, are shown again before EndGame.
	/// </summary>
	private void endHorse(bool P1Victory)
	{
		if (gameMode == GameMode.horse)
		{
			hideUI();
			menu.pauseButton.SetActive(false);
			commentaryBubble.SetActive(false);
			gameStart = false;
			myRival.gameObject.SetActive(true);
			player2.gameObject.SetActive(true);

			if (P1Victory)
			{
				victoryText.text = TeamNameDisplay1.text + " WINS!";
			}
			else
			{
				victoryText.text = TeamNameDisplay2.text + " WINS!";
			}

			// myRival was activated a few lines above, so this check always passes here.
			if (myRival.gameObject.activeSelf)
			{
				myRivalLevel.SetActive(true);
				myRivalCredits.SetActive(true);
			}

			EndGame();
		}
	}
	
	/// <summary>
	/// Only a progress value of 1 ends the trick-shot game; other values are ignored.
	/// </summary>
	private void trickShotProgress(int progress)
	{
		if (progress == 1)
		{
			hideUI();
			menu.pauseButton.SetActive(false);
			commentaryBubble.SetActive(false);
			myRivalLevel.SetActive(true);
			myRivalCredits.SetActive(true);
			gameStart = false;
			EndGame();
		}
	}

	/// <summary>
	/// Puts myRival on side 2 facing left with free aim, then resets and starts at once with no
	/// countdown. rematchButtonPressed also calls it to restart the tutorial.
	/// </summary>
	public void StartTutorial()
	{
		myRival.gameObject.SetActive(true);
		myRival.player = 2;
		myRival.shotDirectionLeft();
		myRival.freeAim = true;

		// With no saved team name the label is left empty. The mode handlers below fall back to
		// the model's child name instead.
		if (PlayerPrefs.HasKey("teamname"))
		{
			TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
		}
		else
		{
			TeamNameDisplay2.text = string.Empty;
		}

		currentQuarterText.text = string.Empty;
		gameMode = GameMode.tutorial;
		// ResetGame is raised before StartGame, and ballsActive is cleared between them, so the
		// new game starts with no in-flight count.
		ResetGame();
		ballsActive = 0;
		StartGame();
		audioManager.whistleSFX.Play();
	}

	/// <summary>
	/// Runs from the game-settings screen after a mode handler has set gameMode. Knockout and timed
	/// go through the countDown coroutine, which raises StartGame and StartClock itself at the end.
	/// The other modes go live immediately. StartGame is raised at the bottom for every mode, so
	/// knockout and timed see it once now and again when the countdown finishes.
	/// </summary>
	public void StartGameButtonPressed()
	{
		ResetGame();

		if (gameMode != GameMode.practice)
		{
			background.sprite = altGameBG;
			spectators.SetActive(true);
		}

		if (gameMode == GameMode.knockout || gameMode == GameMode.timed)
		{
			audioManager.buttonClickSFX.Play();

			if (gameMode == GameMode.knockout)
			{
				currentQuarterText.text = "1ST";
			}
			else
			{
				currentQuarterText.text = "TIME";
			}

			StartCoroutine(countDown());
			audioManager.largeCrowd.Play();
		}
		else if (gameMode == GameMode.streak)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			currentQuarterText.text = "TIME";
			audioManager.whistleSFX.Play();
			// Only streak starts its clock here. Practice, trickshot and horse never raise
			// StartClock.
			StartClock();
		}
		else if (gameMode == GameMode.trickshot)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			currentQuarterText.text = string.Empty;
			audioManager.whistleSFX.Play();

			// Turns off collisions between layer 10 and itself for trickshot and horse.
			// quitButtonPressed turns them back on for the same two modes.
			Physics2D.IgnoreLayerCollision(10, 10, true);
		}
		else if (gameMode == GameMode.horse)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			currentQuarterText.text = string.Empty;
			audioManager.whistleSFX.Play();
			myRival.freeAim = true;
			player2.freeAim = true;
			showUI();

			Physics2D.IgnoreLayerCollision(10, 10, true);

			// Horse opens on myRival's turn, so its first AI shot is scheduled only when myRival
			// is computer-controlled.
			if (myRival.isAI)
			{
				co = StartCoroutine(AIShoot(myRival, false, false));
			}
		}
		else if (gameMode == GameMode.practice)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			currentQuarterText.text = string.Empty;
			audioManager.whistleSFX.Play();
		}

		P1Spotlight.SetActive(false);
		P2Spotlight.SetActive(false);
		myRivalLevel.SetActive(false);
		myRivalCredits.SetActive(false);
		lockedText.SetActive(false);
		ballsActive = 0;
		StartGame();

		// player2 is hidden after StartGame so only myRival is on court for the opening turn.
		// switchTurns brings it back later.
		if (gameMode == GameMode.horse)
		{
			player2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves to the next knockout period. In overtime, currentQuarter and its label are left alone,
	/// so the "OT" label set by clutchTime stays and clutchTime keeps treating each further period
	/// as final.
	/// </summary>
	public void nextQuarter()
	{
		if (currentOT == 0)
		{
			currentQuarter++;

			if (currentQuarter == 2)
			{
				currentQuarterText.text = "2ND";
			}
			else if (currentQuarter == 3)
			{
				currentQuarterText.text = "3RD";
			}
			else if (currentQuarter == 4)
			{
				currentQuarterText.text = "4TH";
			}
		}

		NextQuarter();
		StartGame();
		audioManager.buttonClickSFX.Play();
		audioManager.largeCrowd.Stop();
		audioManager.largeCrowd.Play();
		// Same countdown path as a fresh start, so countDown raises StartGame again when it
		// finishes.
		StartCoroutine(countDown());
	}

	/// <summary>
	/// Waits for countDownSeconds, which only Update lowers, to drop to 0 or below. It then makes
	/// play live, raises StartGame and StartClock, and puts the countdown state back to 3 for the
	/// next use.
	/// </summary>
	private IEnumerator countDown()
	{
		countDownDisplay.SetActive(true);
		countDownStart = true;

		while (countDownSeconds > 0)
		{
			yield return null;
		}

		gameStart = true;
		menu.pauseButton.SetActive(true);
		showUI();
		// Cleared at go time so releases counted during the countdown do not hold up a later
		// clutchTime.
		ballsActive = 0;
		StartGame();
		StartClock();
		audioManager.whistleSFX.Play();

		// Resetting here leaves the flag, seconds and label ready for the next nextQuarter or
		// rematch countdown.
		countDownStart = false;
		countDownSeconds = 3;
		countDownText.text = "3";
		countDownDisplay.SetActive(false);
	}

	/// <summary>
	/// Goes back one menu level depending on menu.menuState, then decrements menuState at the end.
	/// That decrement happens in every case, including the editor-closing path and any state with
	/// no branch here. For example, from state 3 (a player editor) it restores game settings with
	/// both shooters in place and leaves state 2.
	/// </summary>
	public void backButtonPressed()
	{
		audioManager.buttonClickSFX.Play();

		if (menu.menuState == 1)
		{
			menu.mainMenuScreen.SetActive(true);
			menu.gameModes.SetActive(false);
			menu.gameOptions.SetActive(false);
			menu.editMyRivalScreen.SetActive(false);
			myRival.gameObject.SetActive(false);
			P1Spotlight.SetActive(false);
			menu.backButton.SetActive(false);
			menu.confirmButton.SetActive(false);
			// Rebuilds myRival's ball set from the current stored flags; see reloadBasketballs.
			StartCoroutine(reloadBasketballs());
		}
		else if (menu.menuState == 2)
		{
			// editPlayer tells apart closing an editor or shop opened from settings and leaving
			// settings for the mode list. Both paths still decrement menuState.
			if (editPlayer)
			{
				menu.myRivalLevel.SetActive(true);
				menu.myRivalStats.SetActive(true);
				menu.myRivalButtons.SetActive(true);
				menu.editP1Screen.SetActive(false);
				menu.editTeamColorsScreen.SetActive(false);
				menu.cardShopScreen.SetActive(false);
				editPlayer = false;
			}
			else
			{
				menu.gameModes.SetActive(true);
				menu.confirmButton.SetActive(false);
				myRival.gameObject.SetActive(false);
				myRivalLevel.SetActive(false);
				myRivalCredits.SetActive(false);
				player2.gameObject.SetActive(false);
				P1Spotlight.SetActive(false);
				P2Spotlight.SetActive(false);
				TeamNameDisplay1.text = string.Empty;
				TeamNameDisplay2.text = string.Empty;
				scoreboard.P1ScoreText.fontSize = 48;
				scoreboard.P2ScoreText.fontSize = 48;
				scoreboardDisplay.SetActive(false);
				menu.gameSettings.SetActive(false);
				editP1Button.overrideSprite = editUnlocked;
				editP2Button.overrideSprite = editUnlocked;
				lockedText.SetActive(false);
				// destroyBasketballs acts only for knockout and horse, the modes that created
				// player2's ball set.
				destroyBasketballs();
			}
		}
		else if (menu.menuState == 3)
		{
			menu.editMyRivalScreen.SetActive(false);
			menu.editP1Screen.SetActive(false);
			menu.editP2Screen.SetActive(false);
			menu.gameSettings.SetActive(true);

			// In two-shooter modes, editPlayer1 and editPlayer2 hid whichever shooter was not
			// being edited. Here that shooter is shown again, and both spotlights return.
			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				if (myRival.gameObject.activeSelf)
				{
					player2.gameObject.SetActive(true);
				}
				else
				{
					myRival.gameObject.SetActive(true);
				}

				P1Spotlight.SetActive(true);
				P2Spotlight.SetActive(true);
			}
			else if (PlayerPrefs.GetInt("P1shotDirection") == 1)
			{
				// Single-shooter modes rebuild myRival's side from the saved direction: 1 means
				// side 1 facing right, and any other value means side 2 facing left.
				myRival.gameObject.SetActive(true);
				myRival.player = 1;
				myRival.shotDirectionRight();
				P1Spotlight.SetActive(true);
			}
			else
			{
				myRival.gameObject.SetActive(true);
				myRival.player = 2;
				myRival.shotDirectionLeft();
				P2Spotlight.SetActive(true);
			}

			editPlayer = false;
			menu.confirmButton.SetActive(true);
		}
		else if (menu.menuState == 4)
		{
			// Returns from the card shop to the game-over screen: the scoreboard and game UI come
			// back, player2 reappears in two-shooter modes, and Unpaused is raised last.
			menu.cardShopScreen.SetActive(false);
			menu.gameOverScreen.SetActive(true);
			menu.gameUI.SetActive(true);
			scoreboardDisplay.SetActive(true);
			P1Spotlight.SetActive(false);

			if (myRival.player == 1)
			{
				myRival.shotDirectionRight();
			}
			else
			{
				myRival.shotDirectionLeft();
			}
			
			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				player2.gameObject.SetActive(true);
			}

			menu.backButton.SetActive(false);
			menu.nextCredit.SetActive(true);
			editPlayer = false;
			StartCoroutine(reloadBasketballs());
			Unpaused();
		}

		// Decrementing at the end means each branch above can read the state it is leaving.
		menu.menuState--;
	}

	/// <summary>
	/// Restarts the current mode without going through the menu. It first clears the clutch wait,
	/// time scale and in-flight count, then follows that mode's own start path, and finally raises
	/// StartGame for every mode.
	/// </summary>
	public void rematchButtonPressed()
	{
		// A clutch time still waiting for balls would otherwise end the new game.
		if (clutch != null)
		{
			StopCoroutine(clutch);
		}

		ResetGame();
		Time.timeScale = 1;
		ballsActive = 0;
		pauseButtonImage.overrideSprite = pauseButtonSprite;
		myRivalLevel.SetActive(false);
		myRivalCredits.SetActive(false);

		if (gameMode == GameMode.knockout)
		{
			currentQuarter = 1;
			currentOT = 0;
			currentQuarterText.text = "1ST";

			// Knockout puts both shooters back on the sides given by the saved direction, with
			// player2 always taking the opposite side.
			if (PlayerPrefs.GetInt("P1shotDirection") == 1)
			{
				myRival.shotDirectionRight();
				myRival.player = 1;
				player2.shotDirectionLeft();
				player2.player = 2;
			}
			else
			{
				myRival.shotDirectionLeft();
				myRival.player = 2;
				player2.shotDirectionRight();
				player2.player = 1;
			}
		}
		else if (gameMode == GameMode.streak || gameMode == GameMode.timed)
		{
			currentQuarterText.text = "TIME";
		}

		if (gameMode == GameMode.knockout || gameMode == GameMode.timed)
		{
			audioManager.buttonClickSFX.Play();
			menu.pauseButton.SetActive(false);
			StartCoroutine(countDown());
			audioManager.largeCrowd.Stop();
			audioManager.largeCrowd.Play();
		}
		else if (gameMode == GameMode.streak)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			audioManager.whistleSFX.Play();
			StartClock();

			if (PlayerPrefs.GetInt("P1shotDirection") == 1)
			{
				myRival.shotDirectionRight();
			}
			else
			{
				myRival.shotDirectionLeft();
			}
		}
		else if (gameMode == GameMode.horse)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			myRival.gameObject.SetActive(true);

			// Horse keeps the current sides and only points each shooter toward the other again.
			// player2 is then hidden so myRival opens the turn.
			if (myRival.player == 1)
			{
				myRival.shotDirectionRight();
				player2.shotDirectionLeft();
			}
			else
			{
				myRival.shotDirectionLeft();
				player2.shotDirectionRight();
			}

			player2.gameObject.SetActive(false);
			moveButton.SetActive(true);
			replayShotButton.SetActive(false);
			audioManager.whistleSFX.Play();

			// Stops the last scheduled AI shot so it cannot fire into the new game, then starts a
			// fresh one if myRival is computer-controlled.
			if (co != null)
			{
				StopCoroutine(co);
			}
			
			if (myRival.isAI)
			{
				co = StartCoroutine(AIShoot(myRival, false, false));
			}
		}
		else if (gameMode == GameMode.practice || gameMode == GameMode.trickshot)
		{
			gameStart = true;
			menu.pauseButton.SetActive(true);
			showUI();
			audioManager.whistleSFX.Play();

			if (PlayerPrefs.GetInt("P1shotDirection") == 1)
			{
				myRival.shotDirectionRight();
			}
			else
			{
				myRival.shotDirectionLeft();
			}
		}
		else if (gameMode == GameMode.tutorial)
		{
			// Removes the stored tutorialCompleted key, then reruns StartTutorial. StartTutorial
			// raises StartGame, so the tutorial also receives the StartGame at the end.
			PlayerPrefs.DeleteKey("tutorialCompleted");
			StartTutorial();
			myRival.shotDirectionLeft();
		}

		StartGame();
	}
	
	/// <summary>
	/// Returns from any game to the menu. It restores full time speed, hides play UI and both
	/// shooters, resets period and overtime state, raises ResetGame then QuitGame, and frees
	/// player2's ball set in the two-shooter modes.
	/// </summary>
	public void quitButtonPressed()
	{
		// A clutch time still waiting for balls would otherwise end the game after the menu shows.
		if (clutch != null)
		{
			StopCoroutine(clutch);
		}

		Time.timeScale = 1;
		audioManager.buttonClickSFX.Play();
		audioManager.largeCrowd.Stop();
		hideUI();
		ResetGame();
		myRival.gameObject.SetActive(false);
		myRivalLevel.SetActive(false);
		myRivalCredits.SetActive(false);
		player2.gameObject.SetActive(false);
		currentQuarter = 1;
		currentQuarterText.text = string.Empty;
		currentOT = 0;
		gameStart = false;
		pauseButtonImage.overrideSprite = pauseButtonSprite;
		TeamNameDisplay1.text = string.Empty;
		TeamNameDisplay2.text = string.Empty;
		scoreboardDisplay.SetActive(false);
		replayShotButton.SetActive(false);
		commentaryBubble.SetActive(false);
		QuitGame();
		background.sprite = menuBG;
		spectators.SetActive(false);

		// Undoes the layer 10 collision change that StartGameButtonPressed made for these two
		// modes.
		if (gameMode == GameMode.horse || gameMode == GameMode.trickshot)
		{
			Physics2D.IgnoreLayerCollision(10, 10, false);
		}

		// Other modes never start an AI coroutine, so only horse needs co stopped.
		if (gameMode == GameMode.horse && co != null)
		{
			StopCoroutine(co);
		}

		destroyBasketballs();
	}

	/// <summary>
	/// Toggles on Time.timeScale: exactly 1 pauses and exactly 0 resumes. During clutchTime the
	/// scale is 0.5, so neither branch runs and the button only plays its click.
	/// </summary>
	public void pauseGame()
	{
		audioManager.buttonClickSFX.Play();
	
		if (Time.timeScale == 1)
		{
			Time.timeScale = 0;
			gameStart = false;
			hideUI();
			pauseButtonImage.overrideSprite = resumeButtonSprite;
			Paused();
			commentaryBubble.SetActive(false);

			// largeCrowd is started only in timed and knockout, so only those modes pause and
			// resume it.
			if (gameMode == GameMode.timed || gameMode == GameMode.knockout)
			{
				audioManager.largeCrowd.Pause();
			}
		}
		else if (Time.timeScale == 0)
		{
			Time.timeScale = 1;
			gameStart = true;
			showUI();
			pauseButtonImage.overrideSprite = pauseButtonSprite;
			Unpaused();

			if (gameMode == GameMode.timed || gameMode == GameMode.knockout)
			{
				audioManager.largeCrowd.UnPause();
			}
		}
	}

	/// <summary>
	/// Streak, timed, trickshot and practice share the same setup steps. myRival goes on the saved
	/// side with its spotlight and edit button, the team name comes from the stored teamname or the
	/// model's nested child, the team-cycle arrows are hidden, and then gameMode is set and
	/// ResetGame raised.
	/// </summary>
	private void streakButtonPressed()
	{
		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 1;
			myRival.shotDirectionRight();
			P1Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(true);
			editP2Button.gameObject.SetActive(false);
		}
		else
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 2;
			myRival.shotDirectionLeft();
			P2Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(false);
			editP2Button.gameObject.SetActive(true);
		}

		if (PlayerPrefs.HasKey("teamname"))
		{
			TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
		}
		else
		{
			// The fallback reads the first child of myRival's first child, so that nested object
			// must exist or GetChild throws.
			TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
		}

		// Single-shooter modes always show "HI" on the side-1 label; the shooter's own team name
		// goes on side 2.
		TeamNameDisplay1.text = "HI";
		myRivalLevel.SetActive(true);
		myRivalCredits.SetActive(true);
		scoreboardDisplay.SetActive(true);
		P1CycleBackward.SetActive(false);
		P1CycleForward.SetActive(false);
		P2CycleBackward.SetActive(false);
		P2CycleForward.SetActive(false);
		currentQuarterText.text = "TIME";
		gameMode = GameMode.streak;
		ResetGame();
	}

	/// <summary>
	/// Same setup as streakButtonPressed except for the mode value it stores.
	/// </summary>
	private void timedButtonPressed()
	{
		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 1;
			myRival.shotDirectionRight();
			P1Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(true);
			editP2Button.gameObject.SetActive(false);
		}
		else
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 2;
			myRival.shotDirectionLeft();
			P2Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(false);
			editP2Button.gameObject.SetActive(true);
		}

		if (PlayerPrefs.HasKey("teamname"))
		{
			TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
		}
		else
		{
			TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
		}

		TeamNameDisplay1.text = "HI";
		myRivalLevel.SetActive(true);
		myRivalCredits.SetActive(true);
		scoreboardDisplay.SetActive(true);
		P1CycleBackward.SetActive(false);
		P1CycleForward.SetActive(false);
		P2CycleBackward.SetActive(false);
		P2CycleForward.SetActive(false);
		currentQuarterText.text = "TIME";
		gameMode = GameMode.timed;
		ResetGame();
	}

	/// <summary>
	/// Same setup as streak, but with an empty period label.
	/// </summary>
	private void trickShotButtonPressed()
	{
		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 1;
			myRival.shotDirectionRight();
			P1Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(true);
			editP2Button.gameObject.SetActive(false);
		}
		else
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 2;
			myRival.shotDirectionLeft();
			P2Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(false);
			editP2Button.gameObject.SetActive(true);
		}

		if (PlayerPrefs.HasKey("teamname"))
		{
			TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
		}
		else
		{
			TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
		}

		TeamNameDisplay1.text = "HI";
		myRivalLevel.SetActive(true);
		myRivalCredits.SetActive(true);
		scoreboardDisplay.SetActive(true);
		P1CycleBackward.SetActive(false);
		P1CycleForward.SetActive(false);
		P2CycleBackward.SetActive(false);
		P2CycleForward.SetActive(false);
		currentQuarterText.text = string.Empty;
		gameMode = GameMode.trickshot;
		ResetGame();
	}

	/// <summary>
	/// Same side placement as the other single-shooter handlers, but no scoreboard is shown and the
	/// team label is not set. Shot type comes from the freeAimOff key.
	/// </summary>
	private void practiceButtonPressed()
	{
		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 1;
			myRival.shotDirectionRight();
			P1Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(true);
			editP2Button.gameObject.SetActive(false);
		}
		else
		{
			myRival.gameObject.SetActive(true);
			myRival.player = 2;
			myRival.shotDirectionLeft();
			P2Spotlight.SetActive(true);
			editP1Button.gameObject.SetActive(false);
			editP2Button.gameObject.SetActive(true);
		}

		// Only the key's presence is checked, never its value: present means timing shots, absent
		// means free aim.
		if (PlayerPrefs.HasKey("freeAimOff"))
		{
			myRival.freeAim = false;
			myRival.practiceShotType.text = "SHOT TYPE: TIMING";
		}
		else
		{
			myRival.freeAim = true;
			myRival.practiceShotType.text = "SHOT TYPE: FREE AIM";
		}

		myRivalLevel.SetActive(true);
		myRivalCredits.SetActive(true);
		P1CycleBackward.SetActive(false);
		P1CycleForward.SetActive(false);
		P2CycleBackward.SetActive(false);
		P2CycleForward.SetActive(false);
		currentQuarterText.text = string.Empty;
		gameMode = GameMode.practice;
		ResetGame();
	}

	/// <summary>
	/// Two-shooter setup. myRival takes the saved side with the stored team name, player2 takes the
	/// other side with P2Selection's team, and the cycle arrows appear only on player2's side.
	/// player2's edit button is locked unless its team has an away or home unlock flag or the
	/// global ball flag is set.
	/// </summary>
	private void knockoutButtonPressed()
	{
		myRival.gameObject.SetActive(true);
		player2.gameObject.SetActive(true);
		P1Spotlight.SetActive(true);
		P2Spotlight.SetActive(true);
		editP1Button.gameObject.SetActive(true);
		editP2Button.gameObject.SetActive(true);

		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.shotDirectionRight();
			myRival.player = 1;
			P1CycleForward.SetActive(false);
			P1CycleBackward.SetActive(false);
			P2CycleForward.SetActive(true);
			P2CycleBackward.SetActive(true);

			if (PlayerPrefs.HasKey("teamname"))
			{
				TeamNameDisplay1.text = PlayerPrefs.GetString("teamname");
			}
			else
			{
				TeamNameDisplay1.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
			}

			player2.shotDirectionLeft();
			player2.player = 2;
			TeamNameDisplay2.text = P2Selection.teamName.name;

			// For a team named X this reads "X Away Unlocked" and "X Home Unlocked". If any of the
			// three ints equals 1, the button keeps its current sprite.
			if (ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Home Unlocked") != 1 && ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				editP2Button.overrideSprite = editLocked;
			}

			// Control labels follow sides, not objects: whichever shooter is on side 1 fills
			// P1KnockoutControl.
			if (myRival.isAI)
			{
				P1KnockoutControl.text = "CPU";
			}
			else
			{
				P1KnockoutControl.text = "HUMAN";
			}

			if (player2.isAI)
			{
				P2KnockoutControl.text = "CPU";
			}
			else
			{
				P2KnockoutControl.text = "HUMAN";
			}
		}
		else
		{
			myRival.shotDirectionLeft();
			myRival.player = 2;
			P1CycleForward.SetActive(true);
			P1CycleBackward.SetActive(true);
			P2CycleForward.SetActive(false);
			P2CycleBackward.SetActive(false);

			if (PlayerPrefs.HasKey("teamname"))
			{
				TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
			}
			else
			{
				TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
			}

			player2.shotDirectionRight();
			player2.player = 1;
			TeamNameDisplay1.text = P2Selection.teamName.name;

			if (ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Home Unlocked") != 1 && ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				editP1Button.overrideSprite = editLocked;
			}

			if (myRival.isAI)
			{
				P2KnockoutControl.text = "CPU";
			}
			else
			{
				P2KnockoutControl.text = "HUMAN";
			}

			if (player2.isAI)
			{
				P1KnockoutControl.text = "CPU";
			}
			else
			{
				P1KnockoutControl.text = "HUMAN";
			}
		}

		scoreboardDisplay.SetActive(true);
		currentQuarterText.text = "1ST";

		if (myRival.gameObject.activeSelf)
		{
			myRivalLevel.SetActive(true);
			myRivalCredits.SetActive(true);
		}

		gameMode = GameMode.knockout;
		// player2's ball set is created here and destroyed by destroyBasketballs on back or quit.
		loadBasketballs();
		ResetGame();
	}

	/// <summary>
	/// Same two-shooter setup as knockoutButtonPressed, but it writes the horse control labels,
	/// blanks both score texts and reads the length option.
	/// </summary>
	private void horseButtonPressed()
	{
		myRival.gameObject.SetActive(true);
		player2.gameObject.SetActive(true);
		P1Spotlight.SetActive(true);
		P2Spotlight.SetActive(true);
		editP1Button.gameObject.SetActive(true);
		editP2Button.gameObject.SetActive(true);

		if (PlayerPrefs.GetInt("P1shotDirection") == 1)
		{
			myRival.shotDirectionRight();
			myRival.player = 1;
			P1CycleForward.SetActive(false);
			P1CycleBackward.SetActive(false);
			P2CycleForward.SetActive(true);
			P2CycleBackward.SetActive(true);

			if (PlayerPrefs.HasKey("teamname"))
			{
				TeamNameDisplay1.text = PlayerPrefs.GetString("teamname");
			}
			else
			{
				TeamNameDisplay1.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
			}

			player2.shotDirectionLeft();
			player2.player = 2;
			TeamNameDisplay2.text = P2Selection.teamName.name;

			if (ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Home Unlocked") != 1 && ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				editP2Button.overrideSprite = editLocked;
			}

			if (myRival.isAI)
			{
				P1HorseControl.text = "CPU";
			}
			else
			{
				P1HorseControl.text = "HUMAN";
			}

			if (player2.isAI)
			{
				P2HorseControl.text = "CPU";
			}
			else
			{
				P2HorseControl.text = "HUMAN";
			}
		}
		else
		{
			myRival.shotDirectionLeft();
			myRival.player = 2;
			P1CycleForward.SetActive(true);
			P1CycleBackward.SetActive(true);
			P2CycleForward.SetActive(false);
			P2CycleBackward.SetActive(false);

			if (PlayerPrefs.HasKey("teamname"))
			{
				TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
			}
			else
			{
				TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
			}

			player2.shotDirectionRight();
			player2.player = 1;
			TeamNameDisplay1.text = P2Selection.teamName.name;

			if (ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Home Unlocked") != 1 && ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				editP1Button.overrideSprite = editLocked;
			}

			if (myRival.isAI)
			{
				P2HorseControl.text = "CPU";
			}
			else
			{
				P2HorseControl.text = "HUMAN";
			}

			if (player2.isAI)
			{
				P1HorseControl.text = "CPU";
			}
			else
			{
				P1HorseControl.text = "HUMAN";
			}
		}

		scoreboardDisplay.SetActive(true);
		currentQuarterText.text = string.Empty;
		scoreboard.P1ScoreText.text = string.Empty;
		scoreboard.P2ScoreText.text = string.Empty;

		// Only the pigMode key's presence matters: present selects PIG, absent selects HORSE.
		if (PlayerPrefs.HasKey("pigMode"))
		{
			scoreboard.horseModeText.text = "LENGTH: PIG";
			scoreboard.pigMode = true;
		}
		else
		{
			scoreboard.horseModeText.text = "LENGTH: HORSE";
			scoreboard.pigMode = false;
		}

		if (myRival.gameObject.activeSelf)
		{
			myRivalLevel.SetActive(true);
			myRivalCredits.SetActive(true);
		}

		gameMode = GameMode.horse;
		loadBasketballs();
		ResetGame();
	}

	/// <summary>
	/// Raised when P2Selection changes team. It rechecks the unlock flags for whichever side
	/// player2 is on. When the global ball flag is 1, neither sprite changes. Example: player2 on
	/// side 1 with a team that has neither flag gives P1 locked and P2 unlocked.
	/// </summary>
	private void updateEditButton()
	{
		if (player2.player == 1)
		{
			if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				if (ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Home Unlocked") != 1)
				{
					editP1Button.overrideSprite = editLocked;
					editP2Button.overrideSprite = editUnlocked;
				}
				else
				{
					editP1Button.overrideSprite = editUnlocked;
				}
			}
		}
		else
		{
			if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") != 1)
			{
				if (ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Away Unlocked") != 1 && ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Home Unlocked") != 1)
				{
					editP2Button.overrideSprite = editLocked;
					editP1Button.overrideSprite = editUnlocked;
				}
				else
				{
					editP2Button.overrideSprite = editUnlocked;
				}
			}
		}

		// A new team choice clears any "locked" notice left by an earlier edit attempt.
		lockedText.SetActive(false);
	}

	public void editPlayer1()
	{
		// Side 1 needs the unlock check only when player2 holds it. When myRival is on side 1, the
		// else path always opens the editor.
		if (player2.gameObject.activeSelf && player2.player == 1)
		{
			if (ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Away Unlocked") == 1 || ObscuredPrefs.GetInt(TeamNameDisplay1.text + " Home Unlocked") == 1 || ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1)
			{
				audioManager.buttonClickSFX.Play();
				editPlayer = true;
				menu.editP1Screen.SetActive(true);
				myRival.gameObject.SetActive(false);
				P2Spotlight.SetActive(false);
				EditPlayer1();
			}
			else
			{
				// When locked, it plays the locked sound and shows lockedText without opening the
				// screen or raising EditPlayer1.
				audioManager.lockedSFX.Play();
				lockedText.SetActive(true);
			}
		}
		else
		{
			audioManager.buttonClickSFX.Play();
			editPlayer = true;
			menu.editP1Screen.SetActive(true);

			// In two-shooter modes the shooter on the other side is hidden while editing, and
			// backButtonPressed at state 3 shows it again.
			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				if (myRival.player == 1)
				{
					player2.gameObject.SetActive(false);
				}
				else
				{
					myRival.gameObject.SetActive(false);
				}
			}
			
			P2Spotlight.SetActive(false);
			lockedText.SetActive(false);
			EditPlayer1();
		}
	}

	/// <summary>
	/// Mirror of editPlayer1 for side 2: the unlock check applies only when player2 holds side 2.
	/// </summary>
	public void editPlayer2()
	{
		if (player2.gameObject.activeSelf && player2.player == 2)
		{
			if (ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Away Unlocked") == 1 || ObscuredPrefs.GetInt(TeamNameDisplay2.text + " Home Unlocked") == 1 || ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1)
			{
				audioManager.buttonClickSFX.Play();
				editPlayer = true;
				menu.editP2Screen.SetActive(true);
				myRival.gameObject.SetActive(false);
				P1Spotlight.SetActive(false);
				EditPlayer2();
			}
			else
			{
				audioManager.lockedSFX.Play();
				lockedText.SetActive(true);
			}
		}
		else
		{
			audioManager.buttonClickSFX.Play();
			editPlayer = true;
			menu.editP2Screen.SetActive(true);

			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				if (myRival.player == 1)
				{
					myRival.gameObject.SetActive(false);
				}
				else
				{
					player2.gameObject.SetActive(false);
				}
			}
			
			P1Spotlight.SetActive(false);
			lockedText.SetActive(false);
			EditPlayer2();
		}
	}

	/// <summary>
	/// Always puts myRival on side 1 facing right, whatever the saved direction is.
	/// </summary>
	public void editMyRival()
	{
		audioManager.buttonClickSFX.Play();
		myRival.gameObject.SetActive(true);
		myRival.player = 1;
		myRival.shotDirectionRight();
		P1Spotlight.SetActive(true);
		P2Spotlight.SetActive(false);
		EditMyRival();
	}

	public void editMyRivalFeatures()
	{
		audioManager.buttonClickSFX.Play();
		editPlayer = true;
		menu.editP1Screen.SetActive(true);
		EditMyRivalFeatures();
	}

	public void editTeamColors()
	{
		audioManager.buttonClickSFX.Play();
		editPlayer = true;
		EditTeamColors();
	}

	public void unlockCards()
	{
		audioManager.buttonClickSFX.Play();
		editPlayer = true;
		UnlockCards();
	}
	
	public void changePeriodAmount()
	{
		audioManager.buttonClickSFX.Play();

		// Any value other than 1 or 2 also falls through to 1, so the cycle recovers from an
		// unexpected value.
		if (quarters == 1)
		{
			quarters = 2;
			quarterAmountText.text = "PERIODS: 2";
		}
		else if (quarters == 2)
		{
			quarters = 4;
			quarterAmountText.text = "PERIODS: 4";
		}
		else
		{
			quarters = 1;
			quarterAmountText.text = "PERIODS: 1";
		}
	}

	/// <summary>
	/// Flips myRival's side and saves it as P1shotDirection (1 or -1) for later mode handlers and
	/// rematches. In knockout and horse, player2 takes the opposite side, team names swap labels,
	/// edit locks are recomputed and control labels are rewritten. Single-shooter modes move the
	/// edit button and spotlight instead.
	/// </summary>
	public void switchSides()
	{
		audioManager.buttonClickSFX.Play();

		if (myRival.player == 1)
		{
			myRival.player = 2;
			myRival.shotDirectionLeft();
			// The button on myRival's new side is unlocked first. In two-shooter modes
			// updateEditButton then rechecks player2's side.
			editP2Button.overrideSprite = editUnlocked;

			if (gameMode == GameMode.streak || gameMode == GameMode.timed || gameMode == GameMode.trickshot)
			{
				editP1Button.gameObject.SetActive(false);
				editP2Button.gameObject.SetActive(true);
				P1Spotlight.SetActive(false);
			}
			else if (gameMode == GameMode.practice)
			{
				editP1Button.gameObject.SetActive(false);
				editP2Button.gameObject.SetActive(true);
				P1Spotlight.SetActive(false);
			}
			else
			{
				P1CycleForward.SetActive(true);
				P1CycleBackward.SetActive(true);
				P2CycleForward.SetActive(false);
				P2CycleBackward.SetActive(false);
			}

			P2Spotlight.SetActive(true);
			// Saved so that mode handlers and rematchButtonPressed place myRival on this side next
			// time.
			PlayerPrefs.SetInt("P1shotDirection", -1);

			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				player2.shotDirectionRight();
				player2.player = 1;
				TeamNameDisplay1.text = P2Selection.teamName.name;

				if (PlayerPrefs.HasKey("teamname"))
				{
					TeamNameDisplay2.text = PlayerPrefs.GetString("teamname");
				}
				else
				{
					TeamNameDisplay2.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
				}

				updateEditButton();
			}
		}
		else if (myRival.player == 2)
		{
			myRival.player = 1;
			myRival.shotDirectionRight();
			editP1Button.overrideSprite = editUnlocked;

			if (gameMode == GameMode.streak || gameMode == GameMode.timed || gameMode == GameMode.trickshot)
			{
				editP1Button.gameObject.SetActive(true);
				editP2Button.gameObject.SetActive(false);
				P2Spotlight.SetActive(false);
			}
			else if (gameMode == GameMode.practice)
			{
				editP1Button.gameObject.SetActive(true);
				editP2Button.gameObject.SetActive(false);
				P2Spotlight.SetActive(false);
			}
			else
			{
				P1CycleForward.SetActive(false);
				P1CycleBackward.SetActive(false);
				P2CycleForward.SetActive(true);
				P2CycleBackward.SetActive(true);
			}

			P1Spotlight.SetActive(true);
			PlayerPrefs.SetInt("P1shotDirection", 1);

			if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
			{
				player2.shotDirectionLeft();
				player2.player = 2;
				TeamNameDisplay2.text = P2Selection.teamName.name;

				if (PlayerPrefs.HasKey("teamname"))
				{
					TeamNameDisplay1.text = PlayerPrefs.GetString("teamname");
				}
				else
				{
					TeamNameDisplay1.text = myRival.transform.GetChild(0).transform.GetChild(0).name;
				}

				updateEditButton();
			}
		}

		// Rewrites both control labels from the new sides, so each label names whoever now stands
		// there.
		if (gameMode == GameMode.knockout)
		{
			if (myRival.player == 1)
			{
				if (myRival.isAI)
				{
					P1KnockoutControl.text = "CPU";
				}
				else
				{
					P1KnockoutControl.text = "HUMAN";
				}

				if (player2.isAI)
				{
					P2KnockoutControl.text = "CPU";
				}
				else
				{
					P2KnockoutControl.text = "HUMAN";
				}
			}
			else
			{
				if (myRival.isAI)
				{
					P2KnockoutControl.text = "CPU";
				}
				else
				{
					P2KnockoutControl.text = "HUMAN";
				}

				if (player2.isAI)
				{
					P1KnockoutControl.text = "CPU";
				}
				else
				{
					P1KnockoutControl.text = "HUMAN";
				}
			}
		}
		else if (gameMode == GameMode.horse)
		{
			if (myRival.player == 1)
			{
				if (myRival.isAI)
				{
					P1HorseControl.text = "CPU";
				}
				else
				{
					P1HorseControl.text = "HUMAN";
				}

				if (player2.isAI)
				{
					P2HorseControl.text = "CPU";
				}
				else
				{
					P2HorseControl.text = "HUMAN";
				}
			}
			else
			{
				if (myRival.isAI)
				{
					P2HorseControl.text = "CPU";
				}
				else
				{
					P2HorseControl.text = "HUMAN";
				}

				if (player2.isAI)
				{
					P1HorseControl.text = "CPU";
				}
				else
				{
					P1HorseControl.text = "HUMAN";
				}
			}
		}

		SwitchSides();
		lockedText.SetActive(false);
	}

	/// <summary>
	/// Horse turn change raised by Scoreboard. After a make, the next shooter moves to the current
	/// shooter's spot and facing so it can attempt the same shot. After a miss, the shooters only
	/// swap visibility. In every case exactly one shooter ends up active, and an AI next shooter
	/// gets an AIShoot coroutine.
	/// </summary>
	private void switchTurns(bool shotMade)
	{
		if (shotMade)
		{
			if (player2.gameObject.activeSelf)
			{
				myRival.gameObject.SetActive(true);
				myRival.shotDirection = player2.shotDirection;
				// Only x is copied; y and z are forced to 0. Scale x is copied as well, matching
				// how AIShoot sets scale x to the direction value.
				myRival.transform.position = new Vector3(player2.transform.position.x, 0, 0);
				myRival.transform.localScale = new Vector3(player2.transform.localScale.x, 1, 1);
				myRival.alignText();
				player2.gameObject.SetActive(false);
				if (myRival.isAI)
				{
					// With matchingShot and switched both true, AIShoot waits 2 seconds and then
					// shoots from the spot just copied.
					co = StartCoroutine(AIShoot(myRival, true, true));
				}
			}
			else
			{
				player2.gameObject.SetActive(true);
				player2.shotDirection = myRival.shotDirection;
				player2.transform.position = new Vector3(myRival.transform.position.x, 0, 0);
				player2.transform.localScale = new Vector3(myRival.transform.localScale.x, 1, 1);
				player2.alignText();
				myRival.gameObject.SetActive(false);
				if (player2.isAI)
				{
					co = StartCoroutine(AIShoot(player2, true, true));
				}
			}
		}
		else if (player2.gameObject.activeSelf)
		{
			myRival.gameObject.SetActive(true);
			player2.gameObject.SetActive(false);
			if (myRival.isAI)
			{
				// After a miss, a pending proving shot makes the AI match from its current spot.
				// Otherwise AIShoot picks a new random spot without its opening delay.
				if (scoreboard.provingShot)
				{
					co = StartCoroutine(AIShoot(myRival, true, true));
				}
				else
				{
					co = StartCoroutine(AIShoot(myRival, false, true));
				}
			}
		}
		else
		{
			player2.gameObject.SetActive(true);
			myRival.gameObject.SetActive(false);
			if (player2.isAI)
			{
				if (scoreboard.provingShot)
				{
					co = StartCoroutine(AIShoot(player2, true, true));
				}
				else
				{
					co = StartCoroutine(AIShoot(player2, false, true));
				}
			}
		}
	}

	/// <summary>
	/// Raised by Scoreboard for a fresh shot. player2 is checked first, so if both shooters were
	/// active AI, only player2 would shoot.
	/// </summary>
	private void newShotAI(bool value)
	{
		if (player2.gameObject.activeSelf && player2.isAI)
		{
			co = StartCoroutine(AIShoot(player2, false, false));
		}
		else if (myRival.gameObject.activeSelf && myRival.isAI)
		{
			co = StartCoroutine(AIShoot(myRival, false, false));
		}
	}

	/// <summary>
	/// A 0/1 draw stored in tempChallenge picks which shooter's coroutine runs, and AIShoot reads
	/// the same value: 0 takes the prove path and 1 the retry path followed by a shot. Example:
	/// player2 is the active AI and the draw is 0, so myRival's coroutine calls proveShot and takes
	/// no shot itself.
	/// </summary>
	public void challengeAI(bool value)
	{
		tempChallenge = Random.Range(0, 2);

		if (player2.gameObject.activeSelf && player2.isAI)
		{
			if (tempChallenge == 0)
			{
				co = StartCoroutine(AIShoot(myRival, true, false));
			}
			else
			{
				co = StartCoroutine(AIShoot(player2, true, false));
			}
		}
		else if (myRival.gameObject.activeSelf && myRival.isAI)
		{
			if (tempChallenge == 0)
			{
				co = StartCoroutine(AIShoot(player2, true, false));
			}
			else
			{
				co = StartCoroutine(AIShoot(myRival, true, false));
			}
		}
	}

	/// <summary>
	/// Plays one computer turn in three cases: answering a challenge (matching, not switched),
	/// taking a new shot (not matching), or matching right after a turn switch. Move, shot-type and
	/// replay buttons are hidden while it runs.
	/// </summary>
	private IEnumerator AIShoot(ShootBasketball player, bool matchingShot, bool switched)
	{
		moveButton.SetActive(false);
		shotTypeButton.SetActive(false);
		replayShotButton.SetActive(false);

		// The integer max of Random.Range is exclusive, so the index runs from 0 to Count-1. An
		// empty list yields 0, which the new-shot branch would then index out of range.
		int shotNumber = Random.Range(0, horseShots.horseShots.Count);

		// Only this branch depends on tempChallenge. The prove path returns without shooting, and
		// the retry path waits another 2 seconds and then shoots.
		if (matchingShot && !switched)
		{
			scoreboard.horseChallengeMenu.SetActive(false);
			yield return new WaitForSeconds(2.0f);

			if (tempChallenge == 0)
			{
				scoreboard.proveShot();
				commentary.proveShot();
			}
			else
			{
				scoreboard.retryShot();
				commentary.retryShot();
				replayShotButton.SetActive(false);
				yield return new WaitForSeconds(2.0f);
				player.shootBasketballAI(matchingShot, shotNumber);
			}
		}
		else if (!matchingShot)
		{
			if (!switched)
			{
				yield return new WaitForSeconds(2.0f);
			}

			// Half the time the stored spot is mirrored by negating position and direction. For
			// example, position 3 facing 1 becomes position -3 facing -1.
			if (Random.Range(0, 2) == 0)
			{
				player.shotDirection = horseShots.horseShots[shotNumber].shotDirection;
				player.gameObject.transform.position = new Vector3(horseShots.horseShots[shotNumber].position, 0.0f, 0.0f);
				// The assignment inside the Vector3 sets shotDirection again, and the same value
				// becomes scale x.
				player.transform.localScale = new Vector3(player.shotDirection = horseShots.horseShots[shotNumber].shotDirection, 1, 1);
				player.alignText();
			}
			else
			{
				player.shotDirection = horseShots.horseShots[shotNumber].shotDirection * -1;
				player.gameObject.transform.position = new Vector3(horseShots.horseShots[shotNumber].position * -1.0f, 0.0f, 0.0f);
				player.transform.localScale = new Vector3(player.shotDirection = horseShots.horseShots[shotNumber].shotDirection * -1, 1, 1);
				player.alignText();
			}

			yield return new WaitForSeconds(2.0f);
			player.shootBasketballAI(matchingShot, shotNumber);
		}
		else
		{
			yield return new WaitForSeconds(2.0f);
			player.shootBasketballAI(matchingShot, shotNumber);
		}
	}

	/// <summary>
	/// Toggles computer control for whoever holds side 1 (myRival if its player is 1, otherwise
	/// player2). Only the side-1 label of the current mode is updated; other modes change isAI with
	/// no label.
	/// </summary>
	public void toggleP1Control()
	{
		audioManager.buttonClickSFX.Play();

		if (myRival.player == 1)
		{
			if (myRival.isAI)
			{
				myRival.isAI = false;

				if (gameMode == GameMode.knockout)
				{
					P1KnockoutControl.text = "HUMAN";
				}
				else if (gameMode == GameMode.horse)
				{
					P1HorseControl.text = "HUMAN";
				}
			}
			else
			{
				myRival.isAI = true;

				if (gameMode == GameMode.knockout)
				{
					P1KnockoutControl.text = "CPU";
				}
				else if (gameMode == GameMode.horse)
				{
					P1HorseControl.text = "CPU";
				}
			}
		}
		else
		{
			if (player2.isAI)
			{
				player2.isAI = false;

				if (gameMode == GameMode.knockout)
				{
					P1KnockoutControl.text = "HUMAN";
				}
				else if (gameMode == GameMode.horse)
				{
					P1HorseControl.text = "HUMAN";
				}
			}
			else
			{
				player2.isAI = true;

				if (gameMode == GameMode.knockout)
				{
					P1KnockoutControl.text = "CPU";
				}
				else if (gameMode == GameMode.horse)
				{
					P1HorseControl.text = "CPU";
				}
			}
		}
	}

	/// <summary>
	/// Mirror of toggleP1Control for side 2: player2 when myRival holds side 1, otherwise myRival.
	/// </summary>
	public void toggleP2Control()
	{
		audioManager.buttonClickSFX.Play();
		
		if (myRival.player == 1)
		{
			if (player2.isAI)
			{
				player2.isAI = false;

				if (gameMode == GameMode.knockout)
				{
					P2KnockoutControl.text = "HUMAN";
				}
				else if (gameMode == GameMode.horse)
				{
					P2HorseControl.text = "HUMAN";
				}
			}
			else
			{
				player2.isAI = true;

				if (gameMode == GameMode.knockout)
				{
					P2KnockoutControl.text = "CPU";
				}
				else if (gameMode == GameMode.horse)
				{
					P2HorseControl.text = "CPU";
				}
			}
		}
		else
		{
			if (myRival.isAI)
			{
				myRival.isAI = false;

				if (gameMode == GameMode.knockout)
				{
					P2KnockoutControl.text = "HUMAN";
				}
				else if (gameMode == GameMode.horse)
				{
					P2HorseControl.text = "HUMAN";
				}
			}
			else
			{
				myRival.isAI = true;

				if (gameMode == GameMode.knockout)
				{
					P2KnockoutControl.text = "CPU";
				}
				else if (gameMode == GameMode.horse)
				{
					P2HorseControl.text = "CPU";
				}
			}
		}
	}

	/// <summary>
	/// In horse with no proving shot pending, the inactive shooter is shown to replay and endReplay
	/// swaps back. During a proving shot, the active shooter replays in place. In trickshot,
	/// myRival always replays.
	/// </summary>
	public void replayShot()
	{
		if (gameMode == GameMode.horse)
		{
			gameStart = false;
			hideUI();
			menu.pauseButton.SetActive(false);
			commentaryBubble.SetActive(false);
			replayShotButton.SetActive(false);
			replayIndicator.SetActive(true);

			if (player2.gameObject.activeSelf)
			{
				if (!scoreboard.provingShot)
				{
					player2.gameObject.SetActive(false);
					myRival.gameObject.SetActive(true);
					myRival.replayShot();
				}
				else
				{
					player2.replayShot();
				}
			}
			else
			{
				if (!scoreboard.provingShot)
				{
					myRival.gameObject.SetActive(false);
					player2.gameObject.SetActive(true);
					player2.replayShot();
				}
				else
				{
					myRival.replayShot();
				}
			}
		}
		else if (gameMode == GameMode.trickshot)
		{
			hideUI();
			scoreboard.trickShotMenu.SetActive(false);
			commentaryBubble.SetActive(false);
			replayShotButton.SetActive(false);
			replayIndicator.SetActive(true);
			myRival.replayShot();
		}

		// ReplayShot is raised for every mode, including modes with no branch above.
		ReplayShot();
	}

	/// <summary>
	/// Raised by Basketball.EndReplay. It restores live UI, gives the replaying shooter its ball
	/// back with the path shown, and in horse undoes the swap that replayShot made under the same
	/// provingShot condition.
	/// </summary>
	private void endReplay(int number)
	{
		if (gameMode == GameMode.horse)
		{
			gameStart = true;
			showUI();
			menu.pauseButton.SetActive(true);
			replayShotButton.SetActive(true);
			replayIndicator.SetActive(false);

			if (player2.gameObject.activeSelf)
			{
				if (!scoreboard.provingShot)
				{
					player2.hasBall = true;
					player2.hideBallPath = false;
					player2.gameObject.SetActive(false);
					myRival.gameObject.SetActive(true);
				}
				else
				{
					player2.hasBall = true;
					player2.hideBallPath = false;
				}
			}
			else
			{
				if (!scoreboard.provingShot)
				{
					myRival.hasBall = true;
					myRival.hideBallPath = false;
					myRival.gameObject.SetActive(false);
					player2.gameObject.SetActive(true);
				}
				else
				{
					myRival.hasBall = true;
					myRival.hideBallPath = false;
				}
			}
		}
		else if (gameMode == GameMode.trickshot)
		{
			scoreboard.trickShotMenu.SetActive(true);
			replayShotButton.SetActive(true);
			replayIndicator.SetActive(false);
			showUI();
			myRival.hasBall = true;
			myRival.hideBallPath = false;
		}

		EndReplay();
	}

	/// <summary>
	/// Called only from the knockout and horse handlers; destroyBasketballs on back or quit
	/// releases it.
	/// </summary>
	private void loadBasketballs()
	{
		player2.BasketballsInstance = (GameObject)Instantiate(Resources.Load("Basketballs/Dark Basketballs"));
	}

	private void destroyBasketballs()
	{
		if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
		{
			Destroy(player2.BasketballsInstance);
			// UnloadUnusedAssets returns an async operation that is not awaited here, unlike in
			// reloadBasketballs.
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Acts only when the global ball flag is 1. It then destroys myRival's ball set, waits for the
	/// unload to finish and recreates it with the same prefab choice as Start. When the flag is not
	/// 1, the existing set stays.
	/// </summary>
	IEnumerator reloadBasketballs()
	{
		if (ObscuredPrefs.GetInt("MyRivalBasketballMoneyball") == 1)
		{
			Destroy(myRival.BasketballsInstance);
			yield return Resources.UnloadUnusedAssets();

			if (ObscuredPrefs.GetInt("MyRivalCTYBasketballMoneyball") == 1)
			{
				myRival.BasketballsInstance = (GameObject)Instantiate(Resources.Load("Basketballs/Moneyballs"));
			}
			else
			{
				myRival.BasketballsInstance = (GameObject)Instantiate(Resources.Load("Basketballs/Orange Basketballs"));
			}
		}
	}

	/// <summary>
	/// The argument is ignored; each release adds one to the in-flight count.
	/// </summary>
	private void addBall(int number)
	{
		ballsActive++;
	}

	/// <summary>
	/// The argument is ignored. It is wired to misses and to makes at both hoops, so every landed
	/// ball lowers the count once.
	/// </summary>
	private void minusBall(int number)
	{
		ballsActive--;
	}

	/// <summary>
	/// Counterpart of showUI. It hides aiming and power UI for both shooters and the move and
	/// shot-type buttons, and clears both power readouts.
	/// </summary>
	private void hideUI()
	{
		myRival.shotAngleArrow.SetActive(false);
		myRival.shotPowerMeter.SetActive(false);
		p1UI.SetActive(false);
		player2.shotAngleArrow.SetActive(false);
		player2.shotPowerMeter.SetActive(false);
		p2UI.SetActive(false);
		moveButton.SetActive(false);
		shotTypeButton.SetActive(false);
		myRival.powerText.text = string.Empty;
		player2.powerText.text = string.Empty;
	}

	/// <summary>
	/// Rebuilds the play UI from mode and control state. The arrow and power meter appear only for
	/// human shooters not in free aim, side panels follow the mode, and names come from P1Name and
	/// P2Name. Commentary shows in every mode except knockout and tutorial.
	/// </summary>
	private void showUI()
	{
		if (gameMode == GameMode.knockout || gameMode == GameMode.horse)
		{
			if (!player2.isAI && !player2.freeAim)
			{
				player2.shotAngleArrow.SetActive(true);
				player2.shotPowerMeter.SetActive(true);
			}
			
			p1UI.SetActive(true);
			p2UI.SetActive(true);
		}
		else
		{
			if (myRival.player == 1)
			{
				p1UI.SetActive(true);
			}
			else
			{
				p2UI.SetActive(true);
			}
		}

		// Checked in every mode. In two-shooter modes player2 was handled above, and this covers
		// myRival on either side.
		if (!myRival.isAI && !myRival.freeAim)
		{
			myRival.shotAngleArrow.SetActive(true);
			myRival.shotPowerMeter.SetActive(true);
		}

		P1UserName.text = P1Name;
		P2UserName.text = P2Name;

		if (gameMode == GameMode.streak || gameMode == GameMode.timed || gameMode == GameMode.horse || gameMode == GameMode.trickshot || gameMode == GameMode.practice)
		{
			commentaryBubble.SetActive(true);
		}

		if (gameMode == GameMode.horse || gameMode == GameMode.trickshot)
		{
			if (!scoreboard.shotMatch && !scoreboard.P1ShotChallenge && !scoreboard.P2ShotChallenge && !scoreboard.trickShotMenu.activeSelf)
			{
				// && binds tighter than ||, so this reads as (myRival active and human) or
				// (player2 active and human). The move button appears only when no horse or
				// trick-shot menu is open.
				if (myRival.gameObject.activeSelf && !myRival.isAI || player2.gameObject.activeSelf && !player2.isAI)
				{
					moveButton.SetActive(true);
				}
			}
		}
		else if (gameMode == GameMode.practice)
		{
			moveButton.SetActive(true);
			shotTypeButton.SetActive(true);
		}
	}

	/// <summary>
	/// Both the UpdateUserName and signedIn events from GooglePlayFunctions end here.
	/// </summary>
	private void updateUserName(string name)
	{
		userName = name;
	}

	private void updateP1Name(string name)
	{
		P1Name = name;
	}

	private void updateP2Name(string name)
	{
		P2Name = name;
	}
}
