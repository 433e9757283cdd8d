using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Knockout, HORSE and PIG, and the pause, quit, rematch, side and back buttons around a game,
/// played through the start's scene. Without a saved side MyRival is player 2 (x 3.25, shooting
/// left) and the CPU team ZEP is player 1.
/// </summary>
public class TwoPlayerTests : SceneTest
{
	// HORSE shows one shooter at a time.
	ShootBasketball OnCourt
	{
		get { return host.myRival.gameObject.activeSelf ? host.myRival : host.player2; }
	}

	// A free-aim shot toward the shooter's hoop: from a starting spot (x ±3.25) a 180 px drag back
	// and down scores; a 28 px one drops at the shooter's feet from anywhere. Proving and retrying
	// shots fly at half speed.
	void Shoot(bool make, float waitSeconds = 3)
	{
		float length = make ? 127 : 20;
		host.Drag(640, 400, 640 - OnCourt.shotDirection * length, 400 - length, 0);
		host.Wait(waitSeconds);
	}

	// A knockout timing shot of the right-hand shooter, released at the top of the meter.
	void RightHandBasket()
	{
		host.Drag(900, 400, 1027, 273, 0.25f);
		host.Wait(2);
	}

	void WaitFor(string text, float maxSeconds)
	{
		for (float waited = 0; waited < maxSeconds && !host.Screen().Contains(text); waited += 0.1f)
		{
			host.Wait(0.1f);
		}
		Assert.Contains(text, host.Screen());
	}

	string ClockText()
	{
		return host.clock.GetComponent<Text>().text;
	}

	void OpenMode(string modeButton)
	{
		host.Press("Play Button");
		host.Press(modeButton);
	}

	[Fact]
	public void Knockout_CpuAgainstHuman_CycledTeamAndLength_WinnerText()
	{
		Random.InitState(1);
		Boot();
		OpenMode("Knockout Button");
		string screen = host.Screen();
		Assert.Contains("Knockout P1 Control: CPU", screen);
		Assert.Contains("Knockout P2 Control: HUMAN", screen);
		Assert.Contains("Team 1: ZEP", screen);
		Assert.Contains("Team 2: CTY", screen);
		Assert.DoesNotContain("P2 Next Team Button", screen);

		host.Press("Knockout P1 Button");
		Assert.Contains("Knockout P1 Control: HUMAN", host.Screen());
		host.Press("Knockout P1 Button");
		Assert.Contains("Knockout P1 Control: CPU", host.Screen());
		host.Press("Knockout P2 Button");
		Assert.Contains("Knockout P2 Control: CPU", host.Screen());
		host.Press("Knockout P2 Button");
		Assert.Contains("Knockout P2 Control: HUMAN", host.Screen());

		// The team list wraps both ways.
		host.Press("P1 Next Team Button");
		Assert.Contains("Team 1: ARC", host.Screen());
		host.Press("P1 Previous Team Button");
		Assert.Contains("Team 1: ZEP", host.Screen());
		host.Press("P1 Previous Team Button");
		Assert.Contains("Team 1: YAK", host.Screen());
		Assert.Equal(24, PlayerPrefs.GetInt("P2Team"));
		host.Press("Knockout Length Button");
		Assert.Contains("Knockout Length: LENGTH: 60 SEC", host.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("knockouttime"));

		host.Press("Confirm Button");
		Assert.Contains("Countdown Text: 3", host.Screen());
		host.Wait(3.1f);
		Assert.Contains("Clock: 59.9", host.Screen());
		RightHandBasket();
		Assert.Contains("P2 Score: 1", host.Screen());

		WaitFor("Game Over", 70);
		screen = host.Screen();
		Assert.Contains("Quarter: FINAL", screen);
		Assert.Contains("Victory: YAK WINS!", screen);
		Assert.Contains("Rematch Button", screen);
	}

	/// <summary>
	/// Only the last period is judged: a tie adds an overtime, which keeps its label when played,
	/// and the next difference ends the game.
	/// </summary>
	[Theory]
	[InlineData(0, new[] { "1ST" })]
	[InlineData(1, new[] { "1ST", "2ND" })]
	[InlineData(2, new[] { "1ST", "2ND", "3RD", "4TH" })]
	public void KnockoutPeriods_LastPeriodTiedGoesToOvertime_ThenTheBasketWins(int periodPresses, string[] quarters)
	{
		Boot();
		OpenMode("Knockout Button");
		for (int i = 0; i < periodPresses; i++)
		{
			host.Press("Periods Button");
		}
		Assert.Contains("Periods: PERIODS: " + quarters.Length, host.Screen());
		host.Press("Knockout P1 Button");
		host.Press("Confirm Button");

		for (int i = 1; i < quarters.Length; i++)
		{
			WaitFor("End Of Period", 40);
			Assert.Contains("Quarter: " + quarters[i - 1], host.Screen());
			host.Press("Next Period Button");
			Assert.Contains("Quarter: " + quarters[i], host.Screen());
		}

		WaitFor("End Of Period", 40);
		Assert.Contains("Quarter: 1OT", host.Screen());
		Assert.DoesNotContain("Game Over", host.Screen());
		host.Press("Next Period Button");
		host.Wait(3.1f);
		Assert.Contains("Quarter: 1OT", host.Screen());
		RightHandBasket();

		WaitFor("Game Over", 40);
		string screen = host.Screen();
		Assert.Contains("Quarter: FINAL", screen);
		Assert.Contains("P1 Score: 0", screen);
		Assert.Contains("P2 Score: 1", screen);
		Assert.Contains("Victory: CTY WINS!", screen);
	}

	[Fact]
	public void Pig_AgainstCpu_SetMatchChallengeProveAndRetry_LettersAndWinner()
	{
		Random.InitState(1);
		Boot();
		OpenMode("Horse Button");
		Assert.Contains("Horse P1 Control: CPU", host.Screen());
		Assert.Contains("Horse Length: LENGTH: HORSE", host.Screen());
		host.Press("Horse Length Button");
		Assert.Contains("Horse Length: LENGTH: PIG", host.Screen());
		Assert.True(PlayerPrefs.HasKey("pigMode"));
		host.Press("Confirm Button");
		Assert.True(host.myRival.gameObject.activeSelf);
		Assert.False(host.player2.gameObject.activeSelf);

		// MyRival's set misses, so the CPU sets one; MyRival misses the match and retries it.
		Shoot(false);
		WaitFor("Replay Shot Button", 6);
		Shoot(false);
		Assert.Contains("Challenge: MISSED! PROVE IT OR LET THEM RETRY?", host.Screen());
		host.Press("Retry Button");
		Shoot(false, 6);
		Assert.Contains("P2 Score: P", host.Screen());

		// The CPU sets again; this time MyRival makes it prove the shot, and it does.
		WaitFor("Replay Shot Button", 6);
		Shoot(false);
		host.Press("Prove It Button");
		Assert.False(host.myRival.gameObject.activeSelf);
		host.Wait(5);
		Assert.Contains("P2 Score: PI", host.Screen());

		// The proved shot gives the CPU a new set.
		WaitFor("Replay Shot Button", 6);
		Shoot(false);
		host.Press("Retry Button");
		Shoot(false, 6);
		string screen = host.Screen();
		Assert.Contains("P2 Score: PIG", screen);
		Assert.DoesNotContain("P1 Score", screen);
		Assert.Contains("Victory: ZEP WINS!", screen);
		WaitFor("Game Over", 5);
	}

	/// <summary>
	/// Two humans: a missed set passes the turn, a made set is matched from its spot, and a made
	/// match gives no letter and hands the set back.
	/// </summary>
	[Fact]
	public void Horse_MissedSetPassesTurn_MadeMatchGivesNoLetter()
	{
		Boot();
		OpenMode("Horse Button");
		host.Press("Horse P1 Button");
		Assert.Contains("Horse P1 Control: HUMAN", host.Screen());
		host.Press("Confirm Button");

		Shoot(false);
		Assert.Same(host.player2, OnCourt);
		Assert.Contains("Move Button", host.Screen());

		Shoot(true);
		Assert.Same(host.myRival, OnCourt);
		Assert.Equal(-3.25f, host.myRival.transform.position.x);
		Assert.Equal(1, host.myRival.shotDirection);
		Assert.Contains("Replay Shot Button", host.Screen());
		Assert.DoesNotContain("Move Button", host.Screen());

		Shoot(true);
		Assert.Same(host.player2, OnCourt);
		Assert.Contains("Move Button", host.Screen());
		Assert.DoesNotContain("P1 Score", host.Screen());
		Assert.DoesNotContain("P2 Score", host.Screen());
	}

	/// <summary>
	/// MyRival sets, player 1 misses the match: proving gives the letter when the proof goes in,
	/// retrying gives it when the retry misses. Either way MyRival is back on court to set.
	/// </summary>
	[Theory]
	[InlineData("Prove It Button", true, "H")]
	[InlineData("Prove It Button", false, "")]
	[InlineData("Retry Button", true, "")]
	[InlineData("Retry Button", false, "H")]
	public void Horse_ChallengedMiss_LetterWhenProvedOrRetryMisses(string choice, bool make, string letters)
	{
		Boot();
		OpenMode("Horse Button");
		host.Press("Horse P1 Button");
		host.Press("Confirm Button");
		Shoot(true);
		Shoot(false);
		Assert.EndsWith("Buttons: Prove It Button, Retry Button, Pause Button", host.Screen());
		// A shot taken while the choice waits changes nothing.
		Shoot(true);
		Assert.EndsWith("Buttons: Prove It Button, Retry Button, Pause Button", host.Screen());

		host.Press(choice);
		Assert.Same(choice == "Prove It Button" ? host.myRival : host.player2, OnCourt);
		Shoot(make, 6);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(letters, host.scoreboard.P1ScoreText.text);
		Assert.Same(host.myRival, OnCourt);
		Assert.Contains("Move Button", host.Screen());
	}

	/// <summary>
	/// The CPU that misses a match picks at random: MyRival proves the set (and the CPU takes the
	/// letter when it goes in), or the CPU retries it (and makes it: no letter).
	/// </summary>
	[Theory]
	[InlineData(2, "PROVE IT!", "H")]
	[InlineData(1, "RETRY!", "")]
	public void Horse_CpuMissesTheMatch_ChoosesProveOrRetry(int seed, string choice, string cpuLetters)
	{
		Random.InitState(seed);
		Boot();
		OpenMode("Horse Button");
		host.Press("Confirm Button");

		// A 174 px set, at the short edge of the drags that score: the CPU's copy of it misses.
		host.Drag(640, 400, 763, 277, 0);
		WaitFor("Commentary Text: " + choice, 10);
		// The proof, with the same drag; while the CPU retries MyRival is off court and it does nothing.
		host.Drag(640, 400, 763, 277, 0);
		host.Wait(6);
		Assert.Equal(cpuLetters, host.scoreboard.P1ScoreText.text);
		Assert.Same(host.myRival, OnCourt);
		Assert.Contains("Move Button", host.Screen());
	}

	/// <summary>
	/// Player 1 misses every match and its retry: the last letter of the word ends the game for
	/// MyRival; a saved PIG setting makes the word three letters. A rematch starts over.
	/// </summary>
	[Theory]
	[InlineData(false, "HORSE")]
	[InlineData(true, "PIG")]
	public void Horse_TheWholeWordLoses_PigIsShorter_RematchStartsOver(bool pigSaved, string word)
	{
		if (pigSaved)
		{
			PlayerPrefs.SetInt("pigMode", 1);
		}
		Boot();
		OpenMode("Horse Button");
		Assert.Contains("Horse Length: LENGTH: " + word, host.Screen());
		host.Press("Horse P1 Button");
		host.Press("Confirm Button");

		for (int letters = 1; letters <= word.Length; letters++)
		{
			Assert.DoesNotContain("Victory", host.Screen());
			Shoot(true);
			Shoot(false);
			host.Press("Retry Button");
			Shoot(false, 6);
			Assert.Equal(word.Substring(0, letters), host.scoreboard.P1ScoreText.text);
		}
		Assert.Contains("Victory: CTY WINS!", host.Screen());
		WaitFor("Game Over", 5);

		host.Press("Rematch Button");
		Assert.Equal("", host.scoreboard.P1ScoreText.text);
		Assert.Same(host.myRival, OnCourt);
		Assert.False(host.player2.gameObject.activeSelf);
		Assert.Contains("Move Button", host.Screen());
		Assert.DoesNotContain("Game Over", host.Screen());
	}

	/// <summary>
	/// A restart, or a quit and a new game, during the CPU's wait before its set: the CPU's shot is
	/// stopped and can't fire into the new game.
	/// </summary>
	[Fact]
	public void Horse_RestartAndQuitStopTheCpusPendingShot()
	{
		Random.InitState(1);
		Boot();
		OpenMode("Horse Button");
		host.Press("Confirm Button");
		Shoot(false, 2);
		Assert.Same(host.player2, OnCourt);
		host.Press("Pause Button");
		host.Press("Restart Button");
		host.Wait(5);
		Assert.Same(host.myRival, OnCourt);
		Assert.False(host.player2.gameObject.activeSelf);
		Assert.Contains("Move Button", host.Screen());

		Shoot(false, 2);
		Assert.Same(host.player2, OnCourt);
		host.Press("Pause Button");
		host.Press("Quit Button");
		OpenMode("Horse Button");
		host.Press("Confirm Button");
		host.Wait(5);
		Assert.Same(host.myRival, OnCourt);
		Assert.False(host.player2.gameObject.activeSelf);
		Assert.Contains("Move Button", host.Screen());
	}

	[Fact]
	public void PauseQuitRestart_SwitchSides_BackThroughTheMenus_NextQuarter()
	{
		Random.InitState(1);
		Boot();
		OpenMode("Knockout Button");
		host.Press("Switch Sides Button");
		string screen = host.Screen();
		Assert.Contains("Team 1: CTY", screen);
		Assert.Contains("Team 2: ZEP", screen);
		Assert.Contains("Knockout P1 Control: HUMAN", screen);
		Assert.Contains("Knockout P2 Control: CPU", screen);
		Assert.Contains("P2 Next Team Button", screen);
		Assert.DoesNotContain("P1 Next Team Button", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("P1shotDirection"));

		host.Press("Back Button");
		Assert.Contains("Knockout Button", host.Screen());
		Assert.DoesNotContain("Team 1", host.Screen());
		host.Press("Back Button");
		Assert.Contains("Play Button", host.Screen());
		Assert.DoesNotContain("Knockout Button", host.Screen());
		host.Press("Customize Button");
		host.Press("Back Button");
		Assert.DoesNotContain("Confirm Button", host.Screen());

		OpenMode("Knockout Button");
		Assert.Contains("Team 1: CTY", host.Screen());
		host.Press("Periods Button");
		host.Press("Confirm Button");
		host.Wait(3.1f);

		host.Press("Pause Button");
		screen = host.Screen();
		Assert.Contains("Paused: PAUSED", screen);
		Assert.Contains("Restart Button, Quit Button, How To Play Button", screen);
		string clock = ClockText();
		host.Wait(1);
		Assert.Equal(clock, ClockText());
		host.Press("Pause Button");
		Assert.DoesNotContain("Paused", host.Screen());
		host.Wait(1);
		Assert.NotEqual(clock, ClockText());

		WaitFor("End Of Period", 35);
		host.Press("Next Period Button");
		Assert.Contains("Quarter: 2ND", host.Screen());
		host.Wait(3.1f);

		host.Press("Pause Button");
		host.Press("Restart Button");
		Assert.Contains("Quarter: 1ST", host.Screen());
		Assert.Contains("P1 Score: 0", host.Screen());
		Assert.Contains("P2 Score: 0", host.Screen());
		host.Wait(3.1f);

		host.Press("Pause Button");
		host.Press("Quit Button");
		Assert.Contains("Play Button", host.Screen());
		Assert.DoesNotContain("Quarter", host.Screen());
		Assert.Equal(1, Time.timeScale);
	}
}
