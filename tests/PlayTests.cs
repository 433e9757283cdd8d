/*
 * Plays the game end to end through a host that builds the scene, presses buttons by name, drags
 * shots in screen pixels, lets time pass and reads the screen back as text. Each test drives a
 * mode through these calls and then checks the screen text, PlayerPrefs and ObscuredPrefs values
 * and what the PlayGamesPlatform instance recorded. The shot helpers fix drag lengths measured
 * from the shooter's starting spot, so they only hold while the shooter has not moved. Most tests
 * begin with Boot and StartMode, whose presses only work in the order given, because each button
 * must be on the screen the previous press left.
 */
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The boot, the tutorial, the shots and the one-shooter modes, played through the start's scene.
/// </summary>
public class PlayTests : SceneTest
{
	// From MyRival's starting spot (x 3.25, shooting left): a 180 px drag back and down scores, a
	// 116 px one lands short and a 28 px one drops at the shooter's feet.
	void Basket(float holdSeconds = 0)
	{
		// The end point is 127 px away in x and in y, about 180 px along the diagonal, which is
		// the same drag as the good case of the shot theory.
		host.Drag(640, 400, 767, 273, holdSeconds);
	}

	void ShortShot()
	{
		// 82 px in x and in y, about 116 px along the diagonal.
		host.Drag(640, 400, 722, 318, 0);
	}

	void Drop()
	{
		// 20 px in x and in y, about 28 px along the diagonal.
		host.Drag(640, 400, 660, 380, 0);
	}

	void StartMode(string modeButton)
	{
		// Tests that must change a setting between the mode button and Confirm, such as the shot
		// type, press these buttons themselves instead.
		host.Press("Play Button");
		host.Press(modeButton);
		host.Press("Confirm Button");
	}

	// Closes the tutorial page, shoots and waits for the next page.
	void TutorialShot(float holdSeconds)
	{
		host.Press("Close Tutorial Button");
		Basket(holdSeconds);
		host.Wait(3);
	}

	List<GameObject> Balls()
	{
		// The shooter's ball objects, so that tests can check that every ball is put away after a
		// shot.
		return host.myRival.BasketballsInstance.GetComponent<Basketballs>().basketballs;
	}

	[Fact]
	public void Boot_ShowsLoadingThenTitleAndMenuMusic()
	{
		// Builds the host directly instead of calling Boot, so that the loading screen can be
		// checked one sixtieth of a second in, before the three-second wait reaches the title.
		host = Host.Build();
		host.Wait(1f / 60);
		Assert.Contains("Loading: LOADING...", host.Screen());
		Assert.DoesNotContain("Play Button", host.Screen());
		Assert.False(host.audioManager.menuMusic.isPlaying);

		host.Wait(3);
		string screen = host.Screen();
		Assert.DoesNotContain("LOADING", screen);
		Assert.Contains("Title Text: BASKETBALL", screen);
		Assert.Contains("Buttons: Play Button, My Rival Button, Options Button", screen);
		Assert.True(host.audioManager.menuMusic.isPlaying);
	}

	[Fact]
	public void Tutorial_FirstPlayStartsIt_ThreeBasketsCompleteIt_ContinueOpensTheModes()
	{
		Boot(false);
		host.Press("Play Button");
		Assert.Contains("Tutorial Page: 1/3", host.Screen());
		Assert.EndsWith("Buttons: Close Tutorial Button", host.Screen());

		TutorialShot(0);
		Assert.Contains("Timing Tip", host.Screen());
		Assert.Contains("Tutorial Page: 2/3", host.Screen());

		// From the second page on the shot goes through the timing meter, so the quarter-second
		// hold that tops it is needed to score.
		TutorialShot(0.25f);
		Assert.Contains("Tutorial Page: 3/3", host.Screen());
		// Paging wraps around: Next from 3/3 gives 1/3, and Previous from there returns to the
		// last page, the one with the movement tip.
		host.Press("Next Page Button");
		Assert.Contains("Tutorial Page: 1/3", host.Screen());
		host.Press("Previous Page Button");
		Assert.Contains("Movement Tip", host.Screen());

		TutorialShot(0.25f);
		Assert.Contains("Tutorial Complete Text: TUTORIAL COMPLETE!", host.Screen());
		Assert.EndsWith("Buttons: Continue Button, Replay Tutorial Button", host.Screen());
		// Completing the tutorial does not yet store the flag; only the Continue press writes it.
		Assert.False(PlayerPrefs.HasKey("tutorialCompleted"));

		host.Press("Continue Button");
		Assert.True(PlayerPrefs.HasKey("tutorialCompleted"));
		Assert.Contains("Streak Button", host.Screen());
		Assert.DoesNotContain("Tutorial", host.Screen());
		host.Press("Back Button");
		host.Press("Play Button");
		Assert.Contains("Practice Button", host.Screen());
	}

	[Fact]
	public void TutorialStages_PlayWaitsForTheTip_MissesDontCount_ControlsComeStepByStep()
	{
		Boot(false);
		host.Press("Play Button");
		// With the first page still open the drag does not shoot, so no attempt is counted.
		Basket();
		host.Wait(3);
		// careerShotAttempts is read with GetFloat because it is stored as a float; the stub's
		// GetInt returns the default for a float value.
		Assert.Equal(0, PlayerPrefs.GetFloat("careerShotAttempts"));

		host.Press("Close Tutorial Button");
		// A miss counts as an attempt but keeps the tutorial on its stage: no new page opens and
		// free aim stays on.
		ShortShot();
		host.Wait(3);
		Assert.Equal(1, PlayerPrefs.GetFloat("careerShotAttempts"));
		Assert.DoesNotContain("Tutorial Page", host.Screen());
		Assert.True(host.myRival.freeAim);

		Basket();
		host.Wait(3);
		Assert.False(host.myRival.freeAim);
		host.Press("Close Tutorial Button");
		Assert.True(host.myRival.shotPowerMeter.activeInHierarchy);
		Assert.DoesNotContain("Move Button", host.Screen());

		Basket(0.25f);
		host.Wait(3);
		host.Press("Close Tutorial Button");
		Assert.Contains("Move Button", host.Screen());
		Assert.Contains("Aim Button", host.Screen());

		Basket(0.25f);
		host.Wait(3);
		host.Press("Replay Tutorial Button");
		Assert.Contains("Tutorial Page: 1/3", host.Screen());
		Assert.True(host.myRival.freeAim);
		TutorialShot(0);
		Assert.Contains("Tutorial Page: 2/3", host.Screen());
	}

	// In practice a good drag scores and a poor one misses, for free aim and for timing (a quarter
	// second hold tops the meter, no hold lets go at 49%); either way the ball goes back to its set.
	[Theory]
	[InlineData(false, 127, 0f, 1)]
	[InlineData(false, 82, 0f, 0)]
	[InlineData(true, 127, 0.25f, 1)]
	[InlineData(true, 127, 0f, 0)]
	public void Shot_GoodScores_PoorMisses_BallReturnsToItsSet(bool timing, float drag, float holdSeconds, int made)
	{
		// Set before Boot so that practice starts with the timing meter instead of free aim.
		if (timing)
		{
			PlayerPrefs.SetInt("freeAimOff", 1);
		}
		Boot();
		StartMode("Practice Button");
		// The drag goes the same distance in x and in y, so 127 gives Basket's path and 82 gives
		// ShortShot's.
		host.Drag(640, 400, 640 + drag, 400 - drag, holdSeconds);
		host.Wait(3);

		Assert.Equal(made, (int)host.scoreboard.P2Score);
		Assert.Equal(1, PlayerPrefs.GetFloat("careerShotAttempts"));
		// Whether the shot scored or missed, every ball ends inactive and at rest.
		Assert.Equal(0, host.gameManager.ballsActive);
		Assert.All(Balls(), ball => Assert.False(ball.activeSelf));
		Assert.All(Balls(), ball => Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity));
	}

	[Fact]
	public void Practice_ShotTypeIsKept_ShowsAngleAndPower_MoveButtonWalksAndTurns()
	{
		Boot();
		host.Press("Play Button");
		host.Press("Practice Button");
		Assert.Contains("Shot Type: SHOT TYPE: FREE AIM", host.Screen());
		host.Press("Shot Type Button");
		Assert.Contains("Shot Type: SHOT TYPE: TIMING", host.Screen());
		host.Press("Back Button");
		host.Press("Practice Button");
		// The chosen shot type survives leaving and reopening practice.
		Assert.Contains("Shot Type: SHOT TYPE: TIMING", host.Screen());
		host.Press("Shot Type Button");
		// Switching back to free aim removes the key instead of storing 0.
		Assert.False(PlayerPrefs.HasKey("freeAimOff"));

		host.Press("Confirm Button");
		Basket(0.25f);
		// The drag is equal in x and y, which gives the 45 degree angle.
		Assert.Contains("Commentary Text: ANGLE: 45.0' / POWER: 100.7%", host.Screen());

		host.Wait(3);
		host.Move(-200, 0.5f);
		Assert.InRange(host.myRival.transform.position.x, 1f, 2.5f);
		float x = host.myRival.transform.position.x;
		host.Move(-50, 0.5f);
		Assert.Equal(x, host.myRival.transform.position.x);
		// Walking left leaves the shooter facing left, and the Move Button turns it to face right.
		Assert.Equal(-1, host.myRival.shotDirection);
		host.Press("Move Button");
		Assert.Equal(1, host.myRival.shotDirection);
	}

	[Fact]
	public void Streak_BasketRefillsTheClock_FirstMissEndsIt()
	{
		// A basket moves the shooter to a new spot, and the fixed seed makes that spot the same on
		// every run.
		Random.InitState(7);
		Boot();
		StartMode("Streak Button");
		Assert.Contains("Clock: 24.0", host.Screen());
		host.Wait(2);
		Basket();
		host.Wait(1.5f);
		Assert.Contains("P2 Score: 1", host.Screen());
		// Without the refill, the 2 s wait plus the ball's flight would leave less than 23 on the
		// 24-second clock.
		Assert.InRange(host.clock.clock, 23f, 24f);
		Assert.NotEqual(3.25f, host.myRival.transform.position.x);

		Drop();
		host.Wait(3);
		Assert.Contains("Game Over: GAME OVER", host.Screen());
		Assert.Equal(1, ObscuredPrefs.GetInt("streakHighScore"));
	}

	[Fact]
	public void Timed_SixtySecondsOfTimingShots_ClutchBasketCounts_Final()
	{
		Boot();
		StartMode("Timed Button");
		Assert.Contains("Clock: 60.0", host.Screen());
		Assert.Contains("Countdown Text: 3", host.Screen());
		Assert.False(host.myRival.freeAim);
		host.Wait(3.1f);
		Basket(0.25f);
		host.Wait(2);
		Assert.Contains("P2 Score: 1", host.Screen());

		// Let go just before the buzzer: the ball is in the air when the clock runs out.
		host.Wait(host.clock.clock - 0.6f);
		Basket(0.25f);
		host.Wait(5);
		Assert.Contains("Quarter: FINAL", host.Screen());
		Assert.Contains("P2 Score: 2", host.Screen());
		Assert.Contains("Game Over: GAME OVER", host.Screen());
		Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey(GPGSIds.achievement_at_the_buzzer));
		Assert.Equal(2, ObscuredPrefs.GetInt("timedHighScore"));
	}

	[Fact]
	public void TrickShot_BasketOpensItsMenuAndReplay_ThirdMissEndsIt()
	{
		// An ad just shown and no recording: the high score offers the trick shot leaderboard.
		PlayerPrefs.SetString("adShown", System.DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetInt("RecordingOff", 1);
		Boot();
		StartMode("Trick Shot Button");
		Basket();
		host.Wait(2);
		Assert.Contains("Trick Shot Made: TRICK SHOT MADE!", host.Screen());
		Assert.Contains("Buttons: Replay Shot Button, Next Shot Button", host.Screen());

		host.Press("Replay Shot Button");
		Assert.Contains("Replay Indicator: REPLAY", host.Screen());
		Assert.Equal(1, Everyplay.thumbnails);
		Assert.DoesNotContain("Trick Shot Made", host.Screen());
		host.Wait(2);
		Assert.Contains("Trick Shot Made", host.Screen());
		Assert.DoesNotContain("Replay Indicator", host.Screen());
		Assert.Contains("P2 Score: 1", host.Screen());

		// A restart starts with neither the menu nor the old shot's replay.
		host.Press("Pause Button");
		host.Press("Restart Button");
		Assert.DoesNotContain("Replay Shot Button", host.Screen());
		Assert.Contains("P2 Score: 0", host.Screen());
		Basket();
		host.Wait(2);
		host.Press("Next Shot Button");
		Assert.DoesNotContain("Trick Shot Made", host.Screen());
		Assert.Contains("Move Button", host.Screen());
		// Each drop waits 4 s for the miss to settle, and only the third miss ends the game.
		for (int miss = 1; miss <= 3; miss++)
		{
			Assert.DoesNotContain("Game Over", host.Screen());
			Drop();
			host.Wait(4);
		}
		Assert.Contains("Game Over: GAME OVER", host.Screen());
		Assert.Equal(1, ObscuredPrefs.GetInt("trickshotHighScore"));

		// The Watch Ad press reports the leaderboard through the console, so the output is caught
		// in a StringWriter and the console is restored before the assertion.
		TextWriter console = System.Console.Out;
		StringWriter shown = new StringWriter();
		System.Console.SetOut(shown);
		host.Press("Watch Ad Button");
		System.Console.SetOut(console);
		Assert.Equal("Play Games: leaderboard YOUR_TRICK_SHOT_LEADERBOARD_ID shown", shown.ToString().Trim());
	}

	// Practice lets a ball bounce once: the second floor touch is the miss; streak ends on the first.
	[Theory]
	[InlineData("Practice Button", 0)]
	[InlineData("Streak Button", 1)]
	public void BallEnd_PracticeMissesOnTheSecondFloorTouch_StreakOnTheFirst(string modeButton, int missesAfterFirstTouch)
	{
		Boot();
		StartMode(modeButton);
		ShortShot();
		// By now the ball has touched the floor once: practice has not counted it yet and the ball
		// is still active, while streak has already counted the miss.
		host.Wait(1.5f);
		Assert.Equal(missesAfterFirstTouch, PlayerPrefs.GetFloat("careerShotAttempts"));
		Assert.Equal(missesAfterFirstTouch == 0, Balls()[0].activeSelf);

		host.Wait(1.5f);
		Assert.Equal(1, PlayerPrefs.GetFloat("careerShotAttempts"));
		Assert.False(Balls()[0].activeSelf);
	}

	[Fact]
	public void HighScores_TiedThenBeaten_Posted_KeptPerMode()
	{
		// Stored before Boot; each mode shows its own high score as P1's score.
		ObscuredPrefs.SetInt("timedHighScore", 1);
		ObscuredPrefs.SetInt("streakHighScore", 5);
		Boot();
		StartMode("Timed Button");
		Assert.Contains("P1 Score: 1", host.Screen());
		Animator crowd = host.gameManager.spectators.transform.GetChild(0).GetComponent<Animator>();
		host.Wait(3.1f);
		Basket(0.25f);
		host.Wait(2);
		Assert.True(crowd.GetBool("clockExpired"));
		Basket(0.25f);
		// Runs the clock out, so the score of 2 beats the stored 1 and is both saved and posted.
		host.Wait(60);
		Assert.Equal(2, ObscuredPrefs.GetInt("timedHighScore"));
		Assert.Equal(2, PlayGamesPlatform.Instance.scores[GPGSIds.leaderboard_timed]);

		// A streak of one stays under its own high score of 5: nothing is saved or posted.
		host.Press("Menu Button");
		StartMode("Streak Button");
		Assert.Contains("P1 Score: 5", host.Screen());
		Basket();
		host.Wait(1.5f);
		Drop();
		host.Wait(3);
		Assert.Equal(5, ObscuredPrefs.GetInt("streakHighScore"));
		// Only one leaderboard entry was made, the timed one.
		Assert.False(PlayGamesPlatform.Instance.scores.ContainsKey(GPGSIds.leaderboard_streak));
		Assert.Equal(2, ObscuredPrefs.GetInt("timedHighScore"));
	}
}
