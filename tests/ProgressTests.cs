/*
 * Drives the game's progress features the way a player would: pressing named buttons, typing text
 * and dragging shots through the host that Boot builds. Every check reads the screen text. Shown
 * picks out one "Name: text" line, and CanPress looks in the comma-separated "Buttons" line.
 * Progress lives in PlayerPrefs and ObscuredPrefs, which only the base constructor clears, so a
 * second Boot inside a test acts as a restart and shows what was saved. Where chance picks an
 * outcome, UnityEngine.Random is seeded first. Static switches on the purchasing and advert
 * classes are set for a step and put back in finally blocks, because statics outlive the test.
 */
using System;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// MyRival's editing, team colours, card shop, XP and credits, game-over offers, sign-in, replay
/// recording, options and career stats, each driven through the scene as a player would.
/// </summary>
public class ProgressTests : SceneTest
{
	[Fact]
	public void EditingMyRivalChangesFeaturesAndColoursAndKeepsThem()
	{
		// Seeding makes any random choice the same on each run; the skin label is read rather than
		// written into the test, so only its wrap-around is checked.
		UnityEngine.Random.InitState(3);
		Boot();
		host.Press("My Rival Button");
		host.Press("Edit Player Button");
		string skin = Shown("SKIN COLOR Label");

		// One press each moves the face and the hair colour from item 1 to item 2; the head
		// accessory is pressed too, to show it doesn't move.
		host.Press("Face Button");
		host.Press("Hair Color Button");
		host.Press("Head Acc Button");
		Assert.Equal("FACE 2", Shown("FACE Label"));
		Assert.True(Kit(host.myRival, "Face", "Face 2").activeSelf);
		Assert.False(Kit(host.myRival, "Face", "Face 1").activeSelf);
		Assert.Equal("HAIR COLOR 2", Shown("HAIR COLOR Label"));
		// The headband is still locked, so the slot has one item and stays on it.
		Assert.Equal("HEAD ACC 1", Shown("HEAD ACC Label"));
		Assert.True(Kit(host.myRival, "HeadAcc", "No Head Acc").activeSelf);

		// Six skin colours: six presses come back round to the first one.
		for (int i = 0; i < 6; i++)
		{
			host.Press("Skin Color Button");
		}
		Assert.Equal(skin, Shown("SKIN COLOR Label"));

		// A second Boot builds a fresh scene without clearing the prefs, so the labels below can
		// only match if the edits were saved.
		Boot();
		host.Press("My Rival Button");
		host.Press("Edit Player Button");
		Assert.Equal("FACE 2", Shown("FACE Label"));
		Assert.True(Kit(host.myRival, "Face", "Face 2").activeSelf);
		Assert.Equal("HAIR COLOR 2", Shown("HAIR COLOR Label"));
		Assert.Equal(skin, Shown("SKIN COLOR Label"));
	}

	[Fact]
	public void PlayerNameIsCutToFifteenLettersAndAnEmptyNameFallsBack()
	{
		Boot();
		host.Press("My Rival Button");
		host.Press("Edit Player Button");
		// The name shown before any typing, which an empty entry must bring back.
		string userName = Shown("Player Name");

		host.Press("Player Name Button");
		host.Type("jordan the great shooter");
		// Typed text is upper-cased and cut after fifteen characters: "JORDAN" is 6, the space 7,
		// "THE" 10, the space 11, "GREA" 15.
		Assert.Equal("JORDAN THE GREA", Shown("Player Name"));

		host.Press("Player Name Button");
		// Reopening the keyboard pre-fills it with the current, already cut name.
		Assert.Equal("JORDAN THE GREA", TouchScreenKeyboard.lastOpened.text);
		host.Type("");
		Assert.Equal(userName, Shown("Player Name"));
		// An empty entry leaves no saved name key rather than storing an empty one.
		Assert.False(PlayerPrefs.HasKey("MyRivalPlayername"));

		host.Press("Player Name Button");
		host.Type("jo");
		host.Press("Back Button");
		host.Press("Back Button");
		host.Press("Play Button");
		host.Press("Streak Button");
		host.Press("Confirm Button");
		// The new name reaches a game: after two Backs to the main menu and a streak game, the P2
		// name label shows "JO".
		Assert.Equal("JO", Shown("P2 Name"));
	}

	[Fact]
	public void LockedTeamCanBeEditedOnceOneOfItsUniformsIsUnlocked()
	{
		// Two credits are set before boot so that the uniform card pressed later can be unlocked.
		ObscuredPrefs.SetInt("creditAmount", 2);
		Boot();
		host.Press("Play Button");
		host.Press("Knockout Button");
		host.Press("Edit P1 Button");
		Assert.NotNull(Shown("Locked"));
		// While the team is locked, its editing controls are not offered.
		Assert.False(CanPress("Face Button"));

		host.Press("Back Button");
		host.Press("Back Button");
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		host.Press("ZEP Away");
		// A single Equip press on a locked card only unlocks it. Unlocking one of the team's
		// uniforms is enough to lift the lock on editing it.
		host.Press("Equip Button");
		host.Press("Back Button");
		host.Press("Back Button");
		host.Press("Play Button");
		host.Press("Knockout Button");
		host.Press("Edit P1 Button");
		Assert.Null(Shown("Locked"));
		// MyRival is hidden while player 1's team is edited; the edits land on host.player2, as
		// the face check below shows.
		Assert.False(host.myRival.gameObject.activeSelf);

		host.Press("Face Button");
		Assert.True(Kit(host.player2, "Face", "Face 2").activeSelf);
		host.Press("Player Name Button");
		host.Type("");
		// An empty name for this team falls back to "PLAYER 2", not to MyRival's name.
		Assert.Equal("PLAYER 2", Shown("Player Name"));
		host.Press("Player Name Button");
		host.Type("zed");
		host.Press("Back Button");
		host.Press("Confirm Button");
		// 3.1 s covers the countdown, so the game's name labels are showing.
		host.Wait(3.1f);
		Assert.Equal("ZED", Shown("P1 Name"));
	}

	[Fact]
	public void TeamColoursStepThroughThePaletteAndAreKept()
	{
		Boot();
		host.Press("My Rival Button");
		host.Press("Team Colors Button");
		// The shorts material is taken before any press, so the colour checks read the same
		// material the presses change.
		Material shorts = Kit(host.myRival, "Shorts").GetComponent<SpriteRenderer>().material;
		TeamColors kit = Kit(host.myRival).GetComponent<TeamColors>();

		host.Press("Primary Color Button");
		host.Press("Primary Color Button");
		// From the default primary, two steps of the palette land on black.
		Assert.Equal(Color.black, shorts.color);
		// The secondary starts on the palette's white: the first press shows the next one, black,
		// and of ten palette colours the tenth press comes back round to white.
		host.Press("Secondary Color Button");
		Assert.Equal(Color.black, kit.secondaryTeamColor);
		// These nine presses, with the one above, make ten: a full lap of the palette.
		for (int i = 0; i < 9; i++)
		{
			host.Press("Secondary Color Button");
		}
		Assert.Equal(Color.white, kit.secondaryTeamColor);

		Boot();
		// Only the primary is checked after the restart, on the freshly built shorts.
		Assert.Equal(Color.black, Kit(host.myRival, "Shorts").GetComponent<SpriteRenderer>().material.color);
	}

	[Fact]
	public void CardShopUnlocksItemsWithCreditsAndEquipsThem()
	{
		ObscuredPrefs.SetInt("creditAmount", 3);
		Boot();
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		Assert.Equal("CREDITS: 3", Shown("Credit Amount"));
		// 58 cards in all; none are unlocked with fresh prefs.
		Assert.Equal("0/58  CARDS  UNLOCKED", Shown("Cards Unlocked"));
		// The list has no end: a drag of two and a half cards to the left brings two round.
		Assert.StartsWith("CORNROWS, BEARD, HEADBAND", Shown("Buttons"));
		// The drag is 600 px (900 to 300) with no hold; at two and a half cards that is 240 px a
		// card.
		host.Drag(900, 400, 300, 400, 0);
		Assert.StartsWith("HEADBAND", Shown("Buttons"));
		// The two cards that scrolled off the front now follow the last uniform, ahead of the
		// credit pack.
		Assert.Contains("ZEP Home, CORNROWS, BEARD, 10 CREDITS", Shown("Buttons"));

		host.Press("BEARD");
		Assert.Equal("1  CREDIT  TO  UNLOCK", Shown("Shop Message"));
		Assert.Equal("UNLOCK ITEM", Shown("Shop Button Text"));
		// BEARD costs one credit: the first press unlocks it, credits go 3 to 2 and the count goes
		// 0 to 1.
		host.Press("Equip Button");
		Assert.Equal("NEW  ITEM  UNLOCKED!", Shown("Shop Message"));
		Assert.Equal("CREDITS: 2", Shown("Credit Amount"));
		Assert.Equal("1/58  CARDS  UNLOCKED", Shown("Cards Unlocked"));

		// Once unlocked, the same button toggles the item on and off the kit.
		host.Press("Equip Button");
		Assert.Equal("ITEM  EQUIPPED!", Shown("Shop Message"));
		Assert.True(Kit(host.myRival, "FacialHair", "Beard").activeSelf);
		host.Press("Equip Button");
		Assert.Equal("ITEM  UNEQUIPPED", Shown("Shop Message"));
		Assert.False(Kit(host.myRival, "FacialHair", "Beard").activeSelf);

		host.Press("TEAM SHOES");
		Assert.Equal("3  CREDITS  TO  UNLOCK", Shown("Shop Message"));
		// Three credits are needed but two remain, so the unlock is refused; the balance, the
		// count and the saved credits are all unchanged.
		host.Press("Equip Button");
		Assert.StartsWith("NOT  ENOUGH  CREDITS!", Shown("Credit Message"));
		Assert.Equal("CREDITS: 2", Shown("Credit Amount"));
		Assert.Equal("1/58  CARDS  UNLOCKED", Shown("Cards Unlocked"));
		Assert.Equal(2, ObscuredPrefs.GetInt("creditAmount"));
	}

	[Fact]
	public void UniformCardUnlocksEquipsAndIsWornAfterARestart()
	{
		// Exactly the uniform's price, so unlocking it leaves zero and the out-of-credits message
		// shows.
		ObscuredPrefs.SetInt("creditAmount", 2);
		Boot();
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		host.Press("ZEP Home");
		Assert.Equal("2  CREDITS  TO  UNLOCK", Shown("Shop Message"));
		Assert.Equal("UNLOCK UNIFORM", Shown("Shop Button Text"));
		host.Press("Equip Button");
		Assert.Equal("NEW  UNIFORM  UNLOCKED!", Shown("Shop Message"));
		Assert.StartsWith("NO  MORE  CREDITS!", Shown("Credit Message"));

		host.Press("Equip Button");
		Assert.Equal("UNIFORM  EQUIPPED!", Shown("Shop Message"));
		GameObject uniform = Kit(host.myRival, "Uniform", "League Uniform");
		Assert.True(uniform.activeSelf);
		// The animator controller's name tells which team's uniform is being worn.
		Assert.Equal("ZEP Home", uniform.GetComponent<Animator>().runtimeAnimatorController.name);

		Boot();
		uniform = Kit(host.myRival, "Uniform", "League Uniform");
		Assert.True(uniform.activeSelf);
		Assert.Equal("ZEP Home", uniform.GetComponent<Animator>().runtimeAnimatorController.name);
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		host.Press("ZEP Home");
		// After the restart the card remembers that it is equipped, so the button offers to
		// unequip.
		Assert.Equal("UNEQUIP UNIFORM", Shown("Shop Button Text"));
		host.Press("Equip Button");
		Assert.Equal("UNIFORM  UNEQUIPPED", Shown("Shop Message"));
		Assert.False(uniform.activeSelf);
		// Unequipping puts the team uniform back on in place of the league one.
		Assert.True(Kit(host.myRival, "Uniform", "Team Uniform").activeSelf);
	}

	[Fact]
	public void TenthCardUnlockedReportsTheAchievementAndTheCountIsKept()
	{
		// 17 credits is exactly what the ten cards below cost together, as the closing CREDITS: 0
		// shows.
		ObscuredPrefs.SetInt("creditAmount", 17);
		Boot();
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		string[] cards = { "BEARD", "HEADBAND", "WRISTBAND", "KNEE PAD", "CORNROWS", "SHOOTING SLEEVE", "LEG SLEEVE", "TEAM SHOES", "ARC Away", "ARC Home" };
		foreach (string card in cards)
		{
			// Checked before each press, so the achievement must first appear after the tenth
			// unlock, with progress 100.
			Assert.False(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_TEN_CARDS"));
			host.Press(card);
			// One Equip press per card unlocks it; none is equipped.
			host.Press("Equip Button");
		}
		Assert.Equal(100, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_TEN_CARDS"]);
		Assert.Equal("10/58  CARDS  UNLOCKED", Shown("Cards Unlocked"));

		Boot();
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		Assert.Equal("10/58  CARDS  UNLOCKED", Shown("Cards Unlocked"));
		Assert.Equal("CREDITS: 0", Shown("Credit Amount"));
	}

	[Fact]
	public void IAPPanelHidesAndPurchasesAreRefusedOrPaid()
	{
		// Reflection sets UnityIAP's non-public static m_StoreController to null before boot; a
		// static keeps its value from one test to the next, so each run starts from null.
		typeof(UnityIAP).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Boot();
		host.Press("My Rival Button");
		host.Press("Card Shop Button");
		host.Press("MONEYBALL");
		Assert.Equal("MONEYBALL", Shown("IAP Text"));
		Assert.True(CanPress("Buy Button"));
		// MONEYBALL is bought with money, so it offers Buy rather than Equip.
		Assert.False(CanPress("Equip Button"));

		host.Press("IAP Toggle Button");
		// The toggle plays the window's hide animation and removes the Buy button and item text; a
		// second press plays the show animation.
		Assert.True(host.cardShop.IAPWindow[0].GetCurrentAnimatorStateInfo(0).IsName("UI_hide_window_right"));
		Assert.False(CanPress("Buy Button"));
		Assert.Null(Shown("IAP Text"));
		host.Press("IAP Toggle Button");
		Assert.True(host.cardShop.IAPWindow[0].GetCurrentAnimatorStateInfo(0).IsName("UI_show_window_right"));

		host.Press("MONEYBALL");
		host.Press("Buy Button");
		// With paid false the purchase is declined and no credits are added.
		Assert.Equal("PAYMENTDECLINED", Shown("Shop Message"));
		Assert.Equal("CREDITS: 0", Shown("Credit Amount"));

		// Purchases succeed only while paid is set; the finally block clears it even when an
		// assertion fails, since it is static.
		UnityPurchasing.paid = true;
		try
		{
			host.Press("10 CREDITS");
			host.Press("Buy Button");
			// The credit pack adds 10 to a balance of 0.
			Assert.Equal("CREDITS: 10", Shown("Credit Amount"));
			host.Press("MONEYBALL");
			host.Press("Buy Button");
			// Buying MONEYBALL does not spend credits: the balance is still 10 after the restart.
			Assert.Equal("MONEYBALL  PURCHASED!", Shown("Shop Message"));
		}
		finally
		{
			UnityPurchasing.paid = false;
		}
		host.Press("Equip Button");
		Assert.Equal("MONEYBALL  EQUIPPED!", Shown("Shop Message"));

		Boot();
		// After the restart the equipped ball is the instance named "Moneyballs".
		Assert.Equal("Moneyballs", host.myRival.BasketballsInstance.name);
		Assert.Equal(10, ObscuredPrefs.GetInt("creditAmount"));
	}

	[Theory]
	[InlineData(49, 99, "50", "0/100 XP", "BENCH PLAYER", 1, "TAP TO VISIT THE CARD SHOP!")]
	[InlineData(0, 10, "0", "11/100 XP", "ROOKIE", 0, "89 XP UNTIL NEXT CREDIT")]
	[InlineData(549, 99, "549", "100/100 XP", "HALL OF FAMER", 1, "TAP TO VISIT THE CARD SHOP!")]
	public void GameXPFillsTheLevelAndGivesCredits(int level, int xp, string levelShown, string xpShown, string rank, int credits, string nextCredit)
	{
		ObscuredPrefs.SetInt("playerLevel", level);
		ObscuredPrefs.SetInt("playerXP", xp);
		UnityEngine.Random.InitState(1);
		Boot();
		StreakGame(true);
		// Extra time after the game ends, so the level and credit texts on the game-over screen
		// are up to date.
		host.Wait(1.5f);

		Assert.Equal("GAME OVER", Shown("Game Over"));
		Assert.Equal(levelShown, Shown("My Rival Level Number"));
		Assert.Equal(xpShown, Shown("My Rival Level XP"));
		Assert.Equal(rank, Shown("My Rival Level Rank"));
		Assert.Equal("CREDITS: " + credits, Shown("My Rival Credit Amount"));
		Assert.Equal(nextCredit, Shown("Next Credit"));
		Assert.Equal(credits, ObscuredPrefs.GetInt("creditAmount"));
		Assert.Equal(int.Parse(levelShown), ObscuredPrefs.GetInt("playerLevel"));
	}

	// Two timed baskets over thresholds of 1 and 1: both levels are shown, paid and kept.
	[Fact]
	public void GameXPOverTwoLevelsRaisesBoth()
	{
		Boot();
		// The thresholds are replaced after boot: level 0 to 1 needs 1 XP, 1 to 2 needs 1, then 5,
		// so each basket's XP crosses one level.
		host.playerProgress.nextLevel = new[] { 1, 1, 5 };
		host.Press("Play Button");
		host.Press("Timed Button");
		host.Press("Confirm Button");
		host.Wait(3.1f);
		// Same 127 px drag up and to the right as a basket from the starting spot, held 0.25 s for
		// the timed mode.
		host.Drag(640, 400, 767, 273, 0.25f);
		host.Wait(2);
		host.Drag(640, 400, 767, 273, 0.25f);
		// Waits until the timed game is over: two levels give two credits, and 0 of the next 5 XP.
		host.Wait(65);

		Assert.Equal("2", Shown("My Rival Level Number"));
		Assert.Equal("0/5 XP", Shown("My Rival Level XP"));
		Assert.Equal("CREDITS: 2", Shown("My Rival Credit Amount"));
		Assert.Equal(2, ObscuredPrefs.GetInt("playerLevel"));
		Assert.Equal(0, ObscuredPrefs.GetInt("playerXP"));
	}

	[Fact]
	public void WatchingTheGameOverAdGivesACredit()
	{
		UnityEngine.Random.InitState(1);
		Boot();
		StreakGame(false);
		// With fresh prefs and this seed, the offer is the credit ad.
		Assert.Equal("WATCH  AD  FOR  1  CREDIT", Shown("Watch Ad"));

		host.Press("Watch Ad Button");
		Assert.Equal("YOU  EARNED  1  CREDIT!  TAP  TO  VISIT  THE  CARD  SHOP", Shown("Watch Ad"));
		Assert.Equal("CREDITS: 1", Shown("My Rival Credit Amount"));
		Assert.Equal(1, ObscuredPrefs.GetInt("creditAmount"));

		// After the reward, the same button opens the card shop over the game-over screen; Back
		// returns to it.
		host.Press("Watch Ad Button");
		Assert.Equal("CREDITS: 1", Shown("Credit Amount"));
		Assert.Null(Shown("Game Over"));
		host.Press("Back Button");
		Assert.Equal("GAME OVER", Shown("Game Over"));
	}

	[Theory]
	[InlineData(true, true, 1, "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!")]
	[InlineData(false, false, 4, "SHARE  YOUR  REPLAY!")]
	[InlineData(false, false, 5, "VIEW  YOUR  RANKING  ON  THE  LEADERBOARDS!")]
	public void AfterARecentAdTheOfferDependsOnTheReplayAndChance(bool recordingOff, bool basket, int seed, string offer)
	{
		// With an ad just shown there is no reward: a high score offers its replay to share (the
		// leaderboards when nothing was recorded), otherwise chance picks the offer.
		PlayerPrefs.SetString("adShown", DateTime.Now.ToBinary().ToString());
		// With recording off there is no replay, so a high score falls back to the leaderboards.
		if (recordingOff)
		{
			PlayerPrefs.SetInt("RecordingOff", 1);
		}
		// The seed decides the chance pick in the rows without a basket: seed 4 offers sharing,
		// seed 5 the leaderboards.
		UnityEngine.Random.InitState(seed);
		Boot();
		StreakGame(basket);
		Assert.Equal(offer, Shown("Watch Ad"));
	}

	[Fact]
	public void WatchingTheXPAdAddsFifteenXP()
	{
		// A credit was just rewarded, so the offer is XP instead of a credit.
		PlayerPrefs.SetString("creditRewarded", DateTime.Now.ToBinary().ToString());
		UnityEngine.Random.InitState(1);
		Boot();
		StreakGame(false);
		Assert.Equal("WATCH  AD  FOR  15  XP", Shown("Watch Ad"));

		// A skipped ad gives nothing and brings back the game over screen and the offer.
		Advertisement.result = ShowResult.Skipped;
		try
		{
			host.Press("Watch Ad Button");
		}
		finally
		{
			// Restored in finally because the result is static and other tests expect a finished
			// ad.
			Advertisement.result = ShowResult.Finished;
		}
		Assert.Equal("GAME OVER", Shown("Game Over"));
		Assert.Equal("0/100 XP", Shown("My Rival Level XP"));

		host.Press("Watch Ad Button");
		// The game-over screen is hidden while the ad plays and comes back after it.
		Assert.Null(Shown("Game Over"));
		host.Wait(2.5f);
		Assert.Equal("GAME OVER", Shown("Game Over"));
		Assert.Equal("15/100 XP", Shown("My Rival Level XP"));
		// 15 XP is added once, and the offer is then gone, so it can't be claimed twice.
		Assert.False(CanPress("Watch Ad Button"));
	}

	// With no ad loaded after the offer, the community is offered only where replays are supported.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SharingAHighScoreReplayGivesXPAndThenOffersTheCommunity(bool adReady)
	{
		PlayerPrefs.SetString("adShown", DateTime.Now.ToBinary().ToString());
		UnityEngine.Random.InitState(1);
		Boot();
		StreakGame(true);
		// A basket makes a high score, and with an ad just shown the offer is to share it.
		Assert.Equal("SHARE  YOUR  HIGH  SCORE  FOR  15  XP!", Shown("Watch Ad"));
		Advertisement.ready = adReady;
		try
		{
			host.Press("Watch Ad Button");
			Assert.Null(Shown("Game Over"));
			host.Wait(2.5f);
			// 16 = 1 XP from the basket plus 15 for sharing.
			Assert.Equal("16/100 XP", Shown("My Rival Level XP"));
			Assert.Equal("REPLAY  SHARED!  VIEW  MORE  REPLAYS  FROM  THE  COMMUNITY!", Shown("Watch Ad"));
			// The replay has been shared, so it can't be replayed from here.
			Assert.False(CanPress("Replay Button"));

			host.Press("Watch Ad Button");
			Assert.Equal("GAME OVER", Shown("Game Over"));
			// Pressing the community offer returns to the game-over screen with no offer left.
			Assert.False(CanPress("Watch Ad Button"));
		}
		finally
		{
			// Advertisement.ready is static, so it goes back to true for later tests.
			Advertisement.ready = true;
		}
	}

	[Fact]
	public void SignInAndOutChangeTheUserName()
	{
		Boot();
		// Boot signs in by itself when no sign-out is saved.
		Assert.True(PlayerPrefs.HasKey("signedin"));
		host.Press("My Rival Button");
		host.Press("Edit Player Button");
		// Signed in, the default name is the system user name, upper-cased.
		Assert.Equal(Environment.UserName.ToUpper(), Shown("Player Name"));
		host.Press("Back Button");
		host.Press("Back Button");

		host.Press("Options Button");
		host.Press("Sign Out Button");
		Assert.False(CanPress("Sign Out Button"));
		Assert.False(PlayerPrefs.HasKey("signedin"));
		host.Press("Back Button");
		host.Press("My Rival Button");
		host.Press("Edit Player Button");
		// Signed out, the default name becomes "PLAYER".
		Assert.Equal("PLAYER", Shown("Player Name"));

		// Signed out by hand, a restart doesn't sign in again.
		Boot();
		host.Press("Options Button");
		Assert.False(CanPress("Sign Out Button"));
		host.Press("Back Button");

		// Signed out, the leaderboards button signs in instead.
		host.Press("Leaderboards Button");
		Assert.True(PlayerPrefs.HasKey("signedin"));
		// Signing in clears the manual sign-out key, so later boots sign in again.
		Assert.False(PlayerPrefs.HasKey("signedout"));
		host.Press("Options Button");
		Assert.True(CanPress("Sign Out Button"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HighScoresAndAchievementsAreReportedOnlyWhenSignedIn(bool signedIn)
	{
		if (!signedIn)
		{
			// A saved manual sign-out keeps the boot from signing in.
			PlayerPrefs.SetInt("signedout", 1);
		}
		UnityEngine.Random.InitState(1);
		Boot();
		StreakGame(true);

		Assert.Equal(signedIn, PlayGamesPlatform.Instance.scores.ContainsKey("LEADERBOARD_STREAK_ID"));
		Assert.Equal(signedIn, PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_PLACEHOLDER"));
		if (signedIn)
		{
			// The streak score is 1: the one basket before the miss.
			Assert.Equal(1, PlayGamesPlatform.Instance.scores["LEADERBOARD_STREAK_ID"]);
		}
	}

	[Fact]
	public void GamesAreRecordedPausedAndStoppedAndRecordingCanBeTurnedOff()
	{
		UnityEngine.Random.InitState(1);
		Boot();
		host.Press("Play Button");
		host.Press("Streak Button");
		host.Press("Confirm Button");
		// Recording starts with the game unless it is turned off.
		Assert.True(Everyplay.IsRecording());
		host.Press("Pause Button");
		Assert.True(Everyplay.IsPaused());
		// Pausing also pauses the recording and offers to view the replay so far.
		Assert.True(CanPress("Pause Replay Button"));
		host.Press("Pause Button");
		Assert.False(Everyplay.IsPaused());

		host.Drag(640, 400, 660, 390, 0);
		host.Wait(4);
		// The short shot misses and ends the streak at 0, which the recording's metadata holds
		// once recording stops.
		Assert.Equal(0, Everyplay.metadata["score"]);
		Assert.True(CanPress("Replay Button"));
		Assert.False(Everyplay.IsRecording());

		host.Press("Menu Button");
		host.Press("Options Button");
		host.Press("Recording Button");
		// The options toggle stores the off setting as the presence of this key.
		Assert.True(PlayerPrefs.HasKey("RecordingOff"));
		host.Press("Back Button");
		host.Press("Play Button");
		host.Press("Streak Button");
		host.Press("Confirm Button");
		Assert.False(Everyplay.IsRecording());
		host.Press("Pause Button");
		// With recording off, the pause menu has no replay to offer.
		Assert.False(CanPress("Pause Replay Button"));

		host.Press("Quit Button");
		host.Press("Options Button");
		host.Press("Recording Button");
		// A second press removes the key, turning recording back on.
		Assert.False(PlayerPrefs.HasKey("RecordingOff"));
	}

	[Fact]
	public void OptionsMuteMusicAndEffectsSetGraphicsAndShowCredits()
	{
		Boot();
		host.Press("Options Button");
		host.Press("Music Button");
		host.Press("SFX Button");
		host.Press("Graphics Button");
		Assert.True(host.audioManager.menuMusic.mute);
		Assert.True(host.audioManager.buttonClickSFX.mute);
		// One press each mutes music and effects and switches graphics to high, which shows the
		// arena detail.
		Assert.True(ArenaDetail().activeSelf);

		host.Press("Credits Button");
		Assert.Equal("A BASKETBALL GAME", Shown("Credits Text"));
		// The credits panel takes over: Back is not offered until it is closed.
		Assert.False(CanPress("Back Button"));
		host.Press("Close Credits Button");
		Assert.Null(Shown("Credits Text"));
		Assert.True(CanPress("Music Button"));
		Assert.True(CanPress("Back Button"));

		host.Press("Music Button");
		host.Press("SFX Button");
		host.Press("Graphics Button");
		Assert.False(host.audioManager.menuMusic.mute);
		Assert.False(host.audioManager.buttonClickSFX.mute);
		// A second press of each toggle undoes it.
		Assert.False(ArenaDetail().activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SavedOptionsAreRestoredAtStart(bool saved)
	{
		if (saved)
		{
			// These keys are only checked for presence at start; absent means sound on and low
			// graphics.
			PlayerPrefs.SetInt("MusicOff", 1);
			PlayerPrefs.SetInt("SFXOff", 1);
			PlayerPrefs.SetInt("GraphicHigh", 1);
		}
		Boot();
		Assert.Equal(saved, host.audioManager.menuMusic.mute);
		// The whistle shares the effects setting, so it is muted too.
		Assert.Equal(saved, host.audioManager.whistleSFX.mute);
		// Graphics are low unless the key says high; low hides the arena detail.
		Assert.Equal(saved, ArenaDetail().activeSelf);
	}

	[Fact]
	public void CareerStatsCountShotsPointsWinsAndLosses()
	{
		UnityEngine.Random.InitState(1);
		Boot();
		host.Press("Play Button");
		host.Press("Knockout Button");
		host.Press("Confirm Button");
		// The first knockout runs out with MyRival taking no shot; MyRival loses it.
		host.Wait(36);
		host.Press("Menu Button");

		host.Press("Play Button");
		host.Press("Knockout Button");
		// Player 1 is switched to human, so no CPU takes shots.
		host.Press("Knockout P1 Button");
		host.Press("Confirm Button");
		host.Wait(3.1f);
		// The right-hand shooter is MyRival, on CTY; this one timed basket wins the second game.
		host.Drag(900, 400, 1027, 273, 0.25f);
		host.Wait(33);
		Assert.Equal("CTY WINS!", Shown("Victory"));
		host.Press("Menu Button");

		host.Press("My Rival Button");
		Assert.Equal("1", Shown("Points Total"));
		Assert.Equal("1", Shown("Shots Made"));
		Assert.Equal("1", Shown("Shots Attempted"));
		Assert.Equal("100.0", Shown("Shot Percentage"));
		// Across both games: one shot taken and made for one point (100.0%), one win and one loss.
		Assert.Equal("1 W - 1 L", Shown("Record"));
	}

	// ---- driving and reading the scene ----

	/// <summary>
	/// A streak game from the main menu: a basket from the starting spot if asked, then a short
	/// shot that misses and ends it; waits until the game-over screen shows.
	/// </summary>
	void StreakGame(bool basket)
	{
		// Expects the main menu to be showing.
		host.Press("Play Button");
		host.Press("Streak Button");
		host.Press("Confirm Button");
		if (basket)
		{
			// A 127 px drag up and to the right with no hold scores from the starting spot; the 2
			// s wait lets the basket count before the next shot.
			host.Drag(640, 400, 767, 273, 0);
			host.Wait(2);
		}
		// A 20 by 10 px drag is too short to reach the hoop, so the miss ends the streak; 4 s
		// covers the fall and the game-over screen.
		host.Drag(640, 400, 660, 390, 0);
		host.Wait(4);
	}

	/// <summary>
	/// The text that object shows on screen, or null when it isn't shown.
	/// </summary>
	string Shown(string name)
	{
		// The prefix keeps its ": " so that "Face" can't match a line such as "Face Button: ...".
		string prefix = name + ": ";
		// Only the first matching line counts, so a repeated name gives the earliest one.
		string line = host.Screen().Split(Environment.NewLine).FirstOrDefault(text => text.StartsWith(prefix));
		// Everything after the prefix is returned, colons included: "Credit Amount: CREDITS: 3"
		// gives "CREDITS: 3".
		return line == null ? null : line.Substring(prefix.Length);
	}

	bool CanPress(string button)
	{
		// The whole button name must match one entry of the list, not just part of it.
		return Shown("Buttons").Split(", ").Contains(button);
	}

	/// <summary>
	/// A part of a shooter's kit, by the names under its team object.
	/// </summary>
	static GameObject Kit(ShootBasketball shooter, params string[] path)
	{
		// The path starts two levels down, at the team object; with no names the team object
		// itself is returned, which carries TeamColors.
		Transform part = shooter.transform.GetChild(0).GetChild(0);
		foreach (string name in path)
		{
			// Each name picks the first direct child with that name; First throws if none exists,
			// failing the test where the path breaks.
			part = part.Cast<Transform>().First(child => child.name == name);
		}
		return part.gameObject;
	}

	GameObject ArenaDetail()
	{
		// The arena sits beside the background under the same parent; its "Arena Detail" child is
		// what the graphics setting shows or hides.
		Transform arena = host.gameManager.background.transform.parent.Cast<Transform>().First(child => child.name == "Arena");
		return arena.Cast<Transform>().First(child => child.name == "Arena Detail").gameObject;
	}
}
