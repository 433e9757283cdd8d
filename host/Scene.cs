/*
 * Builds the whole game scene in code and wires the references its scripts need, then hands back a
 * Host whose fields the command methods drive. Build clears the engine loop, fixes a 1280×720
 * screen, stops power boxes and balls from colliding and registers the ball sets and uniforms by
 * path. BuildScene then makes seven inactive roots, fills them with children and components, and
 * links them through the name lookups FindObject and Find, which fail on names not yet made, so
 * creation order matters. JoinGameManager then gives each script the game manager, and the roots
 * are switched on last.
 */
using System.Collections.Generic;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code as the scene file would: every root is made inactive, filled and
/// joined, then activated. Components are added in the order their Starts must run (GameManager and
/// Menu last, as they hide what the others set up), and the roots are activated in the order their
/// OnEnables must subscribe.
/// </summary>
public partial class Host
{
	/// <summary>
	/// Layer indices: the balls go on layer 10, and each power box and its floor on layer 8; Build
	/// passes both to IgnoreLayerCollision so a ball never hits the meter box.
	/// </summary>
	const int BallLayer = 10;
	const int PowerBoxLayer = 8;
	/// <summary>
	/// Height of both hoop triggers; each spans 0.2 around it, so from y 2.9 to 3.1.
	/// </summary>
	const float RimHeight = 3f;
	/// <summary>
	/// Physics values given to every ball of every set: the Rigidbody2D mass, the circle radius and
	/// the shared material's bounciness.
	/// </summary>
	const float BallMass = 1.217f;
	const float BallRadius = 0.12f;
	const float BallBounciness = 0.6f;
	/// <summary>
	/// Gravity scale of each power box's body; a larger value pulls the box back onto its floor
	/// sooner after it jumps.
	/// </summary>
	const float PowerBoxGravityScale = 1.4f;

	/// <summary>
	/// Each object made by Root, in creation order; BuildScene activates them in this order, and
	/// Screen, FindButton and FindObject walk them in this order, so the earliest root holding a
	/// name wins.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Builds a fresh Host; the fixed screen size is what the pixel touches sent by the commands
	/// are measured against.
	/// </summary>
	public static Host Build()
	{
		EngineLoop.Clear();
		// With 720 rows, the bottom eighth is 90 pixels, so the move touch at y 40 lands inside
		// it.
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		// Set before any body exists, as a rule between the two layers rather than between
		// particular objects.
		Physics2D.IgnoreLayerCollision(PowerBoxLayer, BallLayer);

		Host host = new Host();
		// Resources first, then the scene; nothing in BuildScene loads them itself.
		host.RegisterResources();
		host.BuildScene();
		return host;
	}

	void RegisterResources()
	{
		// Each set's name is also the sprite name of its seven balls, so the three sets differ
		// only in art.
		Resources.Register("Basketballs/Orange Basketballs", BallSet("Orange Basketballs"));
		Resources.Register("Basketballs/Moneyballs", BallSet("Moneyballs"));
		Resources.Register("Basketballs/Dark Basketballs", BallSet("Dark Basketballs"));

		// Two controllers a team, keyed "Uniforms/<team> Away" and "Uniforms/<team> Home", and
		// named the same as the key's last part.
		foreach (string team in Teams)
		{
			Resources.Register("Uniforms/" + team + " Away", new RuntimeAnimatorController { name = team + " Away" });
			Resources.Register("Uniforms/" + team + " Home", new RuntimeAnimatorController { name = team + " Home" });
		}
	}

	/// <summary>
	/// A ball set prefab: seven inactive balls on the ball layer.
	/// </summary>
	static GameObject BallSet(string name)
	{
		// The set stays inactive while it is filled and is switched on only at the end.
		GameObject set = new GameObject(name);
		set.SetActive(false);
		Basketballs basketballs = set.AddComponent<Basketballs>();
		// One material object shared by all seven balls of the set.
		PhysicsMaterial2D bounce = new PhysicsMaterial2D { name = "Ball", bounciness = BallBounciness };

		// Seven balls, added to the Basketballs list in creation order; all share the name
		// "Basketball", so a name lookup reaches only the first.
		for (int i = 0; i < 7; i++)
		{
			GameObject ball = Child(set, "Basketball");
			ball.SetActive(false);
			ball.layer = BallLayer;
			// Art returns a new sprite each call, so each ball has its own sprite object with the
			// set's name.
			ball.AddComponent<SpriteRenderer>().sprite = Art(name);
			ball.AddComponent<Rigidbody2D>().mass = BallMass;
			CircleCollider2D circle = ball.AddComponent<CircleCollider2D>();
			circle.radius = BallRadius;
			circle.sharedMaterial = bounce;
			ball.AddComponent<Basketball>();
			basketballs.basketballs.Add(ball);
		}

		// Activating the set leaves every ball inactive, since each was switched off on its own
		// object.
		set.SetActive(true);
		return set;
	}

	void BuildScene()
	{
		GameObject myRivalRoot = Root("MyRival");
		GameObject p2Root = Root("P2");
		GameObject court = Root("Court");
		GameObject audio = Root("Audio Manager");
		// Only the canvas root gets a RectTransform; the other roots are plain objects.
		GameObject canvas = Root("Canvas", true);
		GameObject manager = Root("Game Manager");
		GameObject everyplay = Root("Everyplay");

		// The audio manager is made first because almost every later component gets a reference to
		// it. Each sound is an AudioSource on its own child, named as given.
		audioManager = audio.AddComponent<AudioManager>();
		audioManager.menuMusic = Sound(audio, "Menu Music");
		audioManager.buzzerSFX = Sound(audio, "Buzzer Sound");
		audioManager.whistleSFX = Sound(audio, "Whistle Sound");
		audioManager.buttonClickSFX = Sound(audio, "Button Click Sound");
		audioManager.largeCrowd = Sound(audio, "Crowd Sound");
		audioManager.crowdCheerSFX = Sound(audio, "Crowd Cheer Sound");
		audioManager.lockedSFX = Sound(audio, "Locked Sound");
		audioManager.countdownSFX = Sound(audio, "Countdown Sound");
		audioManager.unequipSFX = Sound(audio, "Unequip Sound");
		audioManager.equipSFX = Sound(audio, "Equip Sound");
		audioManager.unlockSFX = Sound(audio, "Unlock Sound");
		audioManager.creditSFX = Sound(audio, "Credit Sound");
		audioManager.levelUpSFX = Sound(audio, "Level Up Sound");
		audioManager.xpSFX = Sound(audio, "XP Sound");

		// Palettes and team colours live on the game manager; TeamColors finds the latter by tag.
		GameObject allColorsObject = Child(manager, "All Team Colors");
		allColorsObject.tag = "teamColors";
		AllTeamColors allTeamColors = allColorsObject.AddComponent<AllTeamColors>();
		// One entry a team, row i of TeamKits giving team i's primary, secondary and tertiary
		// colours, so TeamKits needs a row for each entry of Teams in the same order.
		for (int i = 0; i < Teams.Length; i++)
		{
			allTeamColors.Colors.Add(new TeamColorData { primaryTeamColor = TeamKits[i, 0], secondaryTeamColor = TeamKits[i, 1], tertiaryTeamColor = TeamKits[i, 2] });
		}
		// The hair and skin palettes are copied into the components' lists; the shooters' hair and
		// skin items point at these two components.
		HairColors hairColors = Child(manager, "Hair Colors").AddComponent<HairColors>();
		hairColors.Colors.AddRange(HairPalette);
		SkinColors skinColors = Child(manager, "Skin Colors").AddComponent<SkinColors>();
		skinColors.Colors.AddRange(SkinPalette);

		// The two shooters. The settings and game UI they point at are made first.
		GameObject settings = Panel(canvas, "Game Settings");
		// The practice panel is made here, before the shooters, because the shooters take its
		// shot-type text.
		GameObject practiceMode = Panel(settings, "Practice Settings");
		// The lambda reads myRival when clicked, not now; the field is still null here and is set
		// a few lines below.
		GameObject shotTypeButton = AddButton(practiceMode, "Shot Type Button", () => myRival.toggleShotType());
		Text practiceShotType = Label(shotTypeButton, "Shot Type", "SHOT TYPE: FREE AIM");
		GameObject gameUI = Panel(canvas, "Game UI");
		GameObject p1UI = Panel(gameUI, "P1 UI");
		Text p1Name = Label(p1UI, "P1 Name", "");
		GameObject p1Stamina = Panel(p1UI, "P1 Stamina");
		GameObject p2UI = Panel(gameUI, "P2 UI");
		Text p2Name = Label(p2UI, "P2 Name", "");
		GameObject p2Stamina = Panel(p2UI, "P2 Stamina");
		// A button click runs TapMoveButton, while Host.Move calls the controllers directly around
		// a drag rather than clicking.
		GameObject moveButton = AddButton(gameUI, "Move Button", TapMoveButton);
		GameObject moveArrowLeft = Panel(moveButton, "Move Arrow Left");
		GameObject moveArrowRight = Panel(moveButton, "Move Arrow Right");

		// MyRival has its own team name and kit; P2 takes row 24 of Teams and TeamKits, so both
		// need at least 25 entries.
		myRival = BuildShooter(myRivalRoot, MyRivalTeam, MyRivalKit[0], MyRivalKit[1], MyRivalKit[2], hairColors, skinColors);
		player2 = BuildShooter(p2Root, Teams[24], TeamKits[24, 0], TeamKits[24, 1], TeamKits[24, 2], hairColors, skinColors);
		// BuildShooter sets the side from the root's name (MyRival is 1, any other 2); the AI flag
		// is set only on P2.
		player2.isAI = true;
		// Both shooters get the same UI objects, and their controllers are listed MyRival first,
		// the order in which Move and TapMoveButton call them.
		foreach (ShootBasketball shooter in new[] { myRival, player2 })
		{
			shooter.practiceShotType = practiceShotType;
			shooter.P1ShotStamina = p1Stamina;
			shooter.P2ShotStamina = p2Stamina;
			PlayerController controller = shooter.GetComponent<PlayerController>();
			controller.moveButton = moveButton.transform;
			controller.moveArrowLeft = moveArrowLeft;
			controller.moveArrowRight = moveArrowRight;
			moveControllers.Add(controller);
		}

		// P2's team is cycled by its TeamSelection, on P2's root so it wakes before P2's items
		// read their keys from the team's name.
		teamSelection = p2Root.AddComponent<TeamSelection>();
		teamSelection.player = player2;
		teamSelection.audioManager = audioManager;
		// TeamObject is P2's grandchild 0, the object named after its team; the away uniform is
		// the "Team Uniform" item and the home uniform the "League Uniform" item.
		teamSelection.teamName = TeamObject(player2);
		teamSelection.awayUniform = Item(player2, "Uniform", "Team Uniform").GetComponent<Animator>();
		teamSelection.homeUniform = Item(player2, "Uniform", "League Uniform").GetComponent<Animator>();
		teamSelection.Teams.AddRange(Teams);

		// teamSelection must exist before BuildCanvas, as BuildGameSettings hands it to TeamSwipe
		// directly, and the shooters before it too, as the card shop reads MyRival's items. The
		// two team texts are looked up only after BuildCanvas has made them: Find<T> on an unmade
		// name calls GetComponent on null and throws NullReferenceException.
		BuildCourt(court);
		BuildCanvas(canvas, settings, gameUI);
		teamSelection.team1Name = Find<Text>("Team 1");
		teamSelection.team2Name = Find<Text>("Team 2");

		// The game manager's own components; GameManager itself is added last so its Start hides the
		// scene only after the others have started.
		playerProgress = manager.AddComponent<PlayerProgress>();
		playerProgress.audioManager = audioManager;
		// The XP table and rank names are given as they stand; PlayerProgress reads them itself.
		playerProgress.nextLevel = LevelXP;
		playerProgress.rankName = RankNames;
		// These three texts were made by BuildCanvas: two in the card shop, one in the My Rival
		// Credits panel.
		playerProgress.creditText = Find<Text>("Credit Message");
		playerProgress.creditAmountText = Find<Text>("Credit Amount");
		playerProgress.globalCreditAmountText = Find<Text>("My Rival Credit Amount");

		scoreboard = manager.AddComponent<Scoreboard>();
		scoreboard.P1ScoreText = Find<Text>("P1 Score");
		scoreboard.P2ScoreText = Find<Text>("P2 Score");
		scoreboard.horseModeText = Find<Text>("Horse Length");
		// Both menus were made inactive in BuildCanvas; FindObject searches inactive objects too,
		// so they are still found.
		scoreboard.trickShotMenu = FindObject("Trick Shot Menu");
		scoreboard.horseChallengeMenu = FindObject("Challenge Menu");

		HorseShots horseShots = manager.AddComponent<HorseShots>();
		horseShots.horseShots.AddRange(CPUHorseShots);
		Commentary commentary = manager.AddComponent<Commentary>();

		// The ads and IAP components go on the game manager root; the moneyball field gets the
		// card named "MONEYBALL", not MyRival's Moneyball item.
		ads = manager.AddComponent<UnityAds>();
		ads.watchAdButton = FindObject("Watch Ad Button");
		ads.watchAdText = Find<Text>("Watch Ad");

		iap = manager.AddComponent<UnityIAP>();
		iap.moneyball = Find<CardObject>("MONEYBALL");

		// The Google Play images are the Image components AddButton put on those buttons; the
		// active and inactive sprites are new named sprites.
		googlePlay = manager.AddComponent<GooglePlayFunctions>();
		googlePlay.signOutButton = FindObject("Sign Out Button");
		googlePlay.leaderboardsButton = Find<Image>("Leaderboards Button");
		googlePlay.achievementsButton = Find<Image>("Achievements Button");
		googlePlay.streakLeaderboardsButton = Find<Image>("Streak Rank Button");
		googlePlay.timedLeaderboardsButton = Find<Image>("Timed Rank Button");
		googlePlay.trickShotLeaderboardsButton = Find<Image>("Trick Shot Rank Button");
		googlePlay.leaderboardsActive = Art("Leaderboards Active");
		googlePlay.leaderboardsInactive = Art("Leaderboards Inactive");
		googlePlay.achievementsActive = Art("Achievements Active");
		googlePlay.achievementsInactive = Art("Achievements Inactive");

		recording = manager.AddComponent<EveryPlayFunctions>();
		recording.replayButton = FindObject("Replay Button");
		recording.pauseReplayButton = FindObject("Pause Replay Button");
		recording.everyPlayButton = Find<Image>("Everyplay Button");
		recording.recordingButton = Find<Image>("Recording Button");
		recording.everyPlayActive = Art("Everyplay Active");
		recording.everyPlayInactive = Art("Everyplay Inactive");
		// Takes a sprite from options, which only exists because BuildCanvas ran above; before
		// that, options is null and this line would throw.
		recording.recordingOffSprite = options.recordingOffSprite;
		recording.recordingOnSprite = Art("Recording On");

		// Everyplay sits on its own root, apart from the recording functions on the game manager.
		everyplay.AddComponent<Everyplay>();

		// Menu goes on the canvas root itself, after every component of the canvas's children.
		gameManager = manager.AddComponent<GameManager>();
		menu = canvas.AddComponent<Menu>();

		// Most of these fields are found by name among objects BuildCanvas and BuildCourt made;
		// the few made in BuildScene are passed directly.
		gameManager.audioManager = audioManager;
		gameManager.menu = menu;
		gameManager.P2Selection = teamSelection;
		gameManager.mainTitle = FindObject("Title");
		gameManager.loadingText = FindObject("Loading");
		gameManager.myRival = myRival;
		gameManager.myRivalLevel = FindObject("My Rival Level");
		gameManager.myRivalCredits = FindObject("My Rival Credits");
		gameManager.TeamNameDisplay1 = Find<Text>("Team 1");
		gameManager.TeamNameDisplay2 = Find<Text>("Team 2");
		gameManager.player2 = player2;
		gameManager.P1Spotlight = FindObject("P1 Spotlight");
		gameManager.P2Spotlight = FindObject("P2 Spotlight");
		gameManager.p1UI = p1UI;
		gameManager.p2UI = p2UI;
		gameManager.moveButton = moveButton;
		// The in-game "Aim Button", not the practice "Shot Type Button", is the game manager's
		// shot type button.
		gameManager.shotTypeButton = FindObject("Aim Button");
		gameManager.replayShotButton = FindObject("Replay Shot Button");
		gameManager.replayIndicator = FindObject("Replay Indicator");
		gameManager.commentary = commentary;
		gameManager.commentaryBubble = FindObject("Commentary");
		gameManager.commentaryText = Find<Text>("Commentary Text");
		gameManager.P1UserName = p1Name;
		gameManager.P2UserName = p2Name;
		// The control texts are the labels inside the knockout and horse buttons of the game
		// settings.
		gameManager.P1KnockoutControl = Find<Text>("Knockout P1 Control");
		gameManager.P2KnockoutControl = Find<Text>("Knockout P2 Control");
		gameManager.P1HorseControl = Find<Text>("Horse P1 Control");
		gameManager.P2HorseControl = Find<Text>("Horse P2 Control");
		gameManager.scoreboard = scoreboard;
		gameManager.scoreboardDisplay = FindObject("Scoreboard");
		gameManager.background = Find<SpriteRenderer>("Background");
		// Keeps the sprite the background was given in BuildCourt ("Menu Background"), beside a
		// new "Game Background".
		gameManager.menuBG = gameManager.background.sprite;
		gameManager.altGameBG = Art("Game Background");
		gameManager.spectators = FindObject("Spectators");
		gameManager.currentQuarterText = Find<Text>("Quarter");
		gameManager.quarterAmountText = Find<Text>("Periods");
		gameManager.victoryText = Find<Text>("Victory");
		gameManager.countDownDisplay = FindObject("Countdown");
		gameManager.countDownText = Find<Text>("Countdown Text");
		gameManager.pauseButtonImage = Find<Image>("Pause Button");
		// The pause image's current sprite is its "Pause Button" art, from AddButton; resume is a
		// new sprite.
		gameManager.pauseButtonSprite = gameManager.pauseButtonImage.sprite;
		gameManager.resumeButtonSprite = Art("Resume");
		gameManager.editP1Button = Find<Image>("Edit P1 Button");
		gameManager.editP2Button = Find<Image>("Edit P2 Button");
		gameManager.P1CycleForward = FindObject("P1 Next Team Button");
		gameManager.P1CycleBackward = FindObject("P1 Previous Team Button");
		gameManager.P2CycleForward = FindObject("P2 Next Team Button");
		gameManager.P2CycleBackward = FindObject("P2 Previous Team Button");
		// The P1 edit button was given the shared "Edit Unlocked" sprite, so this is that same
		// sprite object.
		gameManager.editUnlocked = gameManager.editP1Button.sprite;
		gameManager.editLocked = Art("Edit Locked");
		gameManager.lockedText = FindObject("Locked");
		gameManager.horseShots = horseShots;

		menu.audioManager = audioManager;
		menu.mainMenuScreen = FindObject("Main Menu");
		menu.gameModes = FindObject("Game Modes");
		menu.editMyRivalScreen = FindObject("My Rival Screen");
		menu.myRivalLevel = FindObject("My Rival Screen Level");
		menu.myRivalStats = FindObject("My Rival Stats");
		menu.myRivalButtons = FindObject("My Rival Buttons");
		menu.editTeamColorsScreen = FindObject("Team Colors Screen");
		menu.cardShopScreen = FindObject("Card Shop");
		menu.editP1Screen = FindObject("Edit P1 Screen");
		menu.editP2Screen = FindObject("Edit P2 Screen");
		menu.gameSettings = FindObject("Game Settings");
		menu.nextQuarterScreen = FindObject("Next Period Screen");
		menu.gameOverScreen = FindObject("Game Over Screen");
		menu.nextCredit = FindObject("Next Credit Button");
		menu.pauseButton = FindObject("Pause Button");
		menu.pauseScreen = FindObject("Pause Screen");
		menu.gameOptions = FindObject("Options Screen");
		menu.tutorialScreen = FindObject("Tutorial Screen");
		menu.freeAimTutorial = FindObject("Free Aim Tutorial");
		menu.timingTutorial = FindObject("Timing Tutorial");
		menu.movementTutorial = FindObject("Movement Tutorial");
		menu.tutorialComplete = FindObject("Tutorial Complete");
		menu.closeTutorialButton = FindObject("Close Tutorial Button");
		menu.creditsScreen = FindObject("Credits Screen");
		menu.gameUI = gameUI;
		menu.confirmButton = FindObject("Confirm Button");
		menu.backButton = FindObject("Back Button");
		// The tutorial's page-button panel is what the menu calls its tutorial toggle.
		menu.toggleTutorialButton = FindObject("Page Buttons");
		menu.helpButton = FindObject("Help Button");
		menu.closeArrow = FindObject("Close Arrow");
		menu.tutorialPage = Find<Text>("Tutorial Page");

		// Every component given the game manager here was added before it existed, so each
		// reference is filled now, once.
		JoinGameManager();

		// The players wake first, so their kit listens when the team-colours screen applies the
		// saved colours; the canvas (Menu) before the game manager, so the menu shows its screens
		// before PlayerProgress sends the XP to them.
		foreach (GameObject root in roots)
		{
			// Activation order follows roots: MyRival, P2, Court, Audio Manager, Canvas, Game
			// Manager, Everyplay.
			root.SetActive(true);
		}
	}

	/// <summary>
	/// One shooter on its root: the player (child 0) holding the team object (grandchild 0) with
	/// the item slots, and the ball in hand, the power box and its floor, the meter, the aim arrow,
	/// the ball path and the power text.
	/// </summary>
	ShootBasketball BuildShooter(GameObject root, string teamName, Color primary, Color secondary, Color tertiary, HairColors hairColors, SkinColors skinColors)
	{
		// The side follows the root's name: "MyRival" is player 1, any other name player 2.
		bool isMyRival = root.name == "MyRival";
		ShootBasketball shooter = root.AddComponent<ShootBasketball>();
		shooter.audioManager = audioManager;
		shooter.player = isMyRival ? 1 : 2;

		// Player and then the team must be the first children made, since TeamObject reaches the
		// team as child 0 of child 0.
		GameObject player = Child(root, "Player");
		Animator anim = player.AddComponent<Animator>();
		player.AddComponent<EditPlayerName>();
		HairColorPreset hairPreset = player.AddComponent<HairColorPreset>();

		GameObject team = Child(player, teamName);
		TeamColors teamColors = team.AddComponent<TeamColors>();
		teamColors.primaryTeamColor = primary;
		teamColors.secondaryTeamColor = secondary;
		teamColors.tertiaryTeamColor = tertiary;

		// A copy of Slots, so adding the ball slot for MyRival leaves the shared list as it is;
		// each array holds the slot name first and its items after.
		List<string[]> slots = new List<string[]>(Slots);
		if (isMyRival)
		{
			slots.Add(BallSlot);
		}

		foreach (string[] slotItems in slots)
		{
			// Each slot is a child of the team object named after the slot, with one EditPlayer.
			GameObject slot = Child(team, slotItems[0]);
			slot.AddComponent<EditPlayer>();

			for (int i = 1; i < slotItems.Length; i++)
			{
				string itemName = slotItems[i];
				GameObject item = Child(slot, itemName);
				// Every item gets a sprite named after itself and a SaveObject tied to this team's
				// colours.
				SpriteRenderer sprite = item.AddComponent<SpriteRenderer>();
				sprite.sprite = Art(itemName);
				SaveObject save = item.AddComponent<SaveObject>();
				save.teamColors = teamColors;

				// Only MyRival's sold items start locked; P2's items keep the SaveObject's
				// default.
				if (isMyRival && IsSold(itemName))
				{
					save.objectLocked = true;
				}
				// The IAP flag is a private field, set by reflection as the scene file would.
				if (itemName == "Moneyball")
				{
					SetSerialized(save, "IAP", true);
				}

				// An item listed more than once gets an ItemColor for each entry, and the
				// SaveObject keeps the last.
				foreach ((string coloredItem, int color) in TeamColoredItems)
				{
					if (coloredItem == itemName)
					{
						ItemColor itemColor = item.AddComponent<ItemColor>();
						itemColor.itemColor = sprite;
						itemColor.teamColors = teamColors;
						// Colour 1, 2 or 3 turns on one flag; any other number leaves all three
						// off.
						itemColor.primaryColor = color == 1;
						itemColor.secondaryColor = color == 2;
						itemColor.tertiaryColor = color == 3;
						save.itemColor = itemColor;
					}
				}

				if (System.Array.IndexOf(HairItems, itemName) >= 0)
				{
					HairColor hairColor = item.AddComponent<HairColor>();
					hairColor.hairColors = hairColors;
					hairColor.hairColor = sprite;
					hairColor.preset = hairPreset;
				}

				// Every uniform item gets an Animator; only MyRival's League Uniform also gets a
				// Uniform using it. P2's two uniform animators are what its TeamSelection
				// switches.
				if (slotItems[0] == "Uniform")
				{
					Animator uniformAnimator = item.AddComponent<Animator>();
					if (isMyRival && itemName == "League Uniform")
					{
						item.AddComponent<Uniform>().animator = uniformAnimator;
					}
				}
			}
		}

		// The skin is keyed by root, team and its own name, so each team keeps its skin colour.
		GameObject skin = Child(team, "Skin");
		// The skin and its arms are coloured through the shared SkinColors palette.
		SkinColor skinColor = skin.AddComponent<SkinColor>();
		skinColor.skinColors = skinColors;
		skinColor.skinColor = skin.AddComponent<SpriteRenderer>();
		skinColor.armColor = Child(skin, "Arms").AddComponent<SpriteRenderer>();

		// The shorts are always worn and always in the team's primary colour.
		GameObject shorts = Child(team, "Shorts");
		// The shorts have no SaveObject and no slot, so the edit screens do not reach them.
		ItemColor shortsColor = shorts.AddComponent<ItemColor>();
		shortsColor.itemColor = shorts.AddComponent<SpriteRenderer>();
		shortsColor.teamColors = teamColors;

		// The ball in hand is a plain sprite; HideBall gets it to show or hide.
		GameObject ball = Child(root, "Ball");
		SpriteRenderer ballSprite = ball.AddComponent<SpriteRenderer>();

		// The power box jumps from its floor when a timing shot begins; its height is the meter.
		GameObject box = Child(root, "Power Box");
		// The box is 0.1 tall at y 0.1401, so its bottom is at 0.1401 − 0.05 = 0.0901.
		box.layer = PowerBoxLayer;
		box.transform.localPosition = new Vector3(0, 0.1401f, 0);
		Rigidbody2D boxBody = box.AddComponent<Rigidbody2D>();
		boxBody.gravityScale = PowerBoxGravityScale;
		box.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
		PowerBox powerBox = box.AddComponent<PowerBox>();
		powerBox.box = boxBody;
		powerBox.player = shooter;
		// The floor has a collider but no Rigidbody2D, so it does not move; on the box's layer it
		// still stops the box.
		GameObject boxFloor = Child(root, "Power Box Floor");
		boxFloor.layer = PowerBoxLayer;
		// Floor top at 0.0401 + 0.05 = 0.0901, the box's bottom, so the box starts resting on the
		// floor.
		boxFloor.transform.localPosition = new Vector3(0, 0.0401f, 0);
		boxFloor.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.1f);
		shooter.powerBox = boxBody;

		// The meter's Image is the one whose colour the shooter sets.
		GameObject meter = Child(root, "Shot Power Meter");
		meter.AddComponent<PowerMeter>().player = shooter;
		shooter.powerMeterColor = meter.AddComponent<Image>();
		shooter.shotPowerMeter = meter;

		// The arrow sprite is a child of the pivot, and its ArrowColor reads the pivot's
		// ShotAngleArrow.
		GameObject arrowPivot = Child(root, "Shot Angle Arrow");
		ShotAngleArrow shotAngleArrow = arrowPivot.AddComponent<ShotAngleArrow>();
		shotAngleArrow.player = shooter;
		GameObject arrow = Child(arrowPivot, "Arrow");
		arrow.AddComponent<SpriteRenderer>().sprite = Art("Arrow");
		arrow.AddComponent<ArrowColor>().arrowPivot = shotAngleArrow;
		shooter.shotAngleArrow = arrowPivot;

		// The LineRenderer is on the same object as the BallPath that draws it.
		GameObject path = Child(root, "Ball Path");
		BallPath ballPath = path.AddComponent<BallPath>();
		ballPath.player = shooter;
		ballPath.ballPath = path.AddComponent<LineRenderer>();

		// The power text is on the shooter's root, not on the canvas.
		GameObject powerText = Child(root, "Power Text");
		shooter.powerText = powerText.AddComponent<Text>();
		shooter.powerTrans = powerText.transform;

		// The three components on the root itself each get the game manager later, in
		// JoinGameManager.
		root.AddComponent<PlayerController>().player = shooter;
		PlayerAnimator playerAnimator = root.AddComponent<PlayerAnimator>();
		playerAnimator.player = shooter;
		playerAnimator.anim = anim;
		HideBall hideBall = root.AddComponent<HideBall>();
		hideBall.player = shooter;
		hideBall.ballSprite = ballSprite;

		return shooter;
	}

	void BuildCourt(GameObject court)
	{
		GameObject background = Child(court, "Background");
		SpriteRenderer backgroundSprite = background.AddComponent<SpriteRenderer>();
		backgroundSprite.sprite = Art("Menu Background");
		// DimSprite gets the same renderer the game manager later takes as the background.
		background.AddComponent<DimSprite>().spriteColor = backgroundSprite;

		GameObject floor = Child(court, "Floor");
		floor.transform.localPosition = new Vector3(0, -0.5f, 0);
		// A collider 100 wide and 1 tall centred at −0.5 puts the court's surface at y 0.
		floor.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);

		// Player 1 shoots right at "P1 Hoop"; the triggers sit at rim height.
		Hoop(court, "P1 Hoop", 4.1f);
		// Mirrored hoops at x ±4.1, so P2 shoots left.
		Hoop(court, "P2 Hoop", -4.1f);

		// The spotlights are found by name for the game manager.
		Child(court, "P1 Spotlight").AddComponent<SpriteRenderer>().sprite = Art("Spotlight");
		Child(court, "P2 Spotlight").AddComponent<SpriteRenderer>().sprite = Art("Spotlight");

		GameObject spectators = Child(court, "Spectators");
		// JoinGameManager gives every child of Spectators the game manager through its Spectator
		// component, so each child added here needs one.
		for (int i = 1; i <= 3; i++)
		{
			GameObject spectatorObject = Child(spectators, "Spectator " + i);
			Spectator spectator = spectatorObject.AddComponent<Spectator>();
			spectator.anim = spectatorObject.AddComponent<Animator>();
		}

		GameObject table = Child(court, "Press Table");
		// The table's light and sign are plain children the PressTable component holds.
		PressTable pressTable = table.AddComponent<PressTable>();
		pressTable.tableLight = Child(table, "Table Light");
		pressTable.tableSign = Child(table, "Table Sign");

		GameObject arena = Child(court, "Arena");
		GraphicSetting graphicSetting = arena.AddComponent<GraphicSetting>();
		// Graphics are low until the GraphicHigh key shows the detail.
		graphicSetting.graphicDetail = Child(arena, "Arena Detail");
		graphicSetting.graphicDetail.SetActive(false);
		graphicSetting.arenaRing = Child(arena, "Arena Ring");
	}

	static void Hoop(GameObject court, string name, float x)
	{
		// Each hoop is only a trigger box of 0.5 by 0.2 at rim height, with no rim collider.
		GameObject hoop = Child(court, name);
		hoop.transform.localPosition = new Vector3(x, RimHeight, 0);
		BoxCollider2D trigger = hoop.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(0.5f, 0.2f);
	}

	void BuildCanvas(GameObject canvas, GameObject settings, GameObject gameUI)
	{
		// Main menu: the title and its buttons appear once loading is done.
		GameObject mainMenu = Panel(canvas, "Main Menu");
		// The loading label starts shown and the title hidden, which is the first screen Program
		// prints.
		Label(mainMenu, "Loading", "LOADING...");
		GameObject title = Panel(mainMenu, "Title");
		title.SetActive(false);
		Label(title, "Title Text", "BASKETBALL");
		// The title animation plays the named clip on the title's own Animator.
		PlayDefaultAnim titleAnim = title.AddComponent<PlayDefaultAnim>();
		titleAnim.anim = title.AddComponent<Animator>();
		titleAnim.animClip = "title_transition_left";
		// The button lambdas read menu, gameManager and googlePlay when clicked; all three are
		// still null while BuildCanvas runs.
		AddButton(title, "Play Button", () => menu.playButtonPressed());
		AddButton(title, "My Rival Button", () => gameManager.editMyRival());
		AddButton(title, "Options Button", () => menu.optionsButtonPressed());
		AddButton(title, "Customize Button", () => menu.customizedButtonPressed());
		AddButton(title, "Leaderboards Button", () => googlePlay.ShowLeaderboards());
		AddButton(title, "Achievements Button", () => googlePlay.ShowAchievements());
		AddButton(title, "Google Play Button", () => googlePlay.GPGButton());

		// The six mode buttons each call a matching Menu method.
		GameObject gameModes = Panel(canvas, "Game Modes");
		AddButton(gameModes, "Practice Button", () => menu.practiceButtonPressed());
		AddButton(gameModes, "Streak Button", () => menu.streakButtonPressed());
		AddButton(gameModes, "Timed Button", () => menu.timedButtonPressed());
		AddButton(gameModes, "Trick Shot Button", () => menu.trickShotButtonPressed());
		AddButton(gameModes, "Knockout Button", () => menu.knockoutButtonPressed());
		AddButton(gameModes, "Horse Button", () => menu.horseModePressed());

		// The settings panel was made in BuildScene and is only filled here; BuildGameSettings
		// comes before the clock is made below.
		BuildGameSettings(settings);
		BuildMyRivalScreens(canvas);
		BuildCardShop(canvas);
		// Both edit screens use the same child names; FindButton returns the first one active, so
		// with both showing, the P1 screen's button wins.
		BuildEditScreen(canvas, "Edit P1 Screen");
		BuildEditScreen(canvas, "Edit P2 Screen");

		// The scoreboard; the clock is on the object of its text.
		GameObject scoreboardDisplay = Panel(canvas, "Scoreboard");
		Label(scoreboardDisplay, "Team 1", "");
		Label(scoreboardDisplay, "P1 Score", "0");
		Label(scoreboardDisplay, "Team 2", "");
		Label(scoreboardDisplay, "P2 Score", "0");
		Label(scoreboardDisplay, "Quarter", "");
		Text clockText = Label(scoreboardDisplay, "Clock", "0.0");
		// The clock rides on its text's object; clockTime takes the whole KnockoutSeconds set.
		clock = clockText.gameObject.AddComponent<Clock>();
		clock.audioManager = audioManager;
		clock.clockTime = KnockoutSeconds;
		// "Knockout Length" already exists, made by BuildGameSettings above.
		clock.knockoutLengthText = Find<Text>("Knockout Length");

		// In-game UI; the player UIs and the move button were made with the shooters.
		AddButton(gameUI, "Aim Button", () => myRival.toggleShotTypeButton());
		// These in-game buttons call the game manager, menu and scoreboard when clicked.
		AddButton(gameUI, "Replay Shot Button", () => gameManager.replayShot());
		Label(gameUI, "Replay Indicator", "REPLAY");
		AddButton(gameUI, "Help Button", () => menu.showTutorial());
		GameObject commentary = Panel(gameUI, "Commentary");
		Label(commentary, "Commentary Text", "");
		GameObject countdown = Panel(gameUI, "Countdown");
		Label(countdown, "Countdown Text", "3");
		GameObject trickShotMenu = Panel(gameUI, "Trick Shot Menu");
		Label(trickShotMenu, "Trick Shot Made", "TRICK SHOT MADE!");
		AddButton(trickShotMenu, "Next Shot Button", () => scoreboard.nextTrickShot());
		// Hiding a panel hides all its children, so it makes no difference whether this comes
		// before or after they are made.
		trickShotMenu.SetActive(false);
		GameObject challengeMenu = Panel(gameUI, "Challenge Menu");
		challengeMenu.SetActive(false);
		Label(challengeMenu, "Challenge", "MISSED! PROVE IT OR LET THEM RETRY?");
		AddButton(challengeMenu, "Prove It Button", () => scoreboard.proveShot());
		AddButton(challengeMenu, "Retry Button", () => scoreboard.retryShot());

		// The pause button hangs off the canvas, outside the Game UI panel.
		AddButton(canvas, "Pause Button", () => gameManager.pauseGame());

		GameObject pauseScreen = Panel(canvas, "Pause Screen");
		Label(pauseScreen, "Paused", "PAUSED");
		AddButton(pauseScreen, "Restart Button", () => gameManager.rematchButtonPressed());
		AddButton(pauseScreen, "Quit Button", () => gameManager.quitButtonPressed());
		AddButton(pauseScreen, "How To Play Button", () => menu.showTutorial());
		// The options lambdas are made before options is assigned below; they read it only when
		// clicked.
		AddButton(pauseScreen, "Pause Music Button", () => options.toggleMusic());
		AddButton(pauseScreen, "Pause SFX Button", () => options.toggleSFX());
		AddButton(pauseScreen, "Pause Replay Button", () => recording.ShowReplay());

		GameObject nextPeriod = Panel(canvas, "Next Period Screen");
		Label(nextPeriod, "End Of Period", "END OF PERIOD");
		AddButton(nextPeriod, "Next Period Button", () => gameManager.nextQuarter());

		// The game-over screen holds three stats panels that GameOverStats switches between.
		GameObject gameOver = Panel(canvas, "Game Over Screen");
		Label(gameOver, "Game Over", "GAME OVER");
		GameObject scoreStats = Panel(gameOver, "Score Stats");
		AddButton(scoreStats, "Streak Rank Button", () => googlePlay.ShowStreakLeaderboard());
		AddButton(scoreStats, "Timed Rank Button", () => googlePlay.ShowTimedLeaderboard());
		AddButton(scoreStats, "Trick Shot Rank Button", () => googlePlay.ShowTrickShotLeaderboard());
		GameObject expandedStats = Panel(gameOver, "Expanded Stats");
		GameObject twoPlayerStats = Panel(gameOver, "Two Player Stats");
		Label(twoPlayerStats, "Victory", "");
		AddButton(gameOver, "Rematch Button", () => gameManager.rematchButtonPressed());
		AddButton(gameOver, "Menu Button", () => gameManager.quitButtonPressed());
		AddButton(gameOver, "Replay Button", () => recording.ShowReplay());
		// AddButton returns the button object, so the label can go under it.
		GameObject watchAd = AddButton(gameOver, "Watch Ad Button", () => ads.adButtonPressed());
		Label(watchAd, "Watch Ad", "");
		GameOverStats gameOverStats = gameOver.AddComponent<GameOverStats>();
		gameOverStats.myRivalStats = scoreStats;
		gameOverStats.expandedStats = expandedStats;
		gameOverStats.twoPlayerStats = twoPlayerStats;
		// These three rank buttons are the ones just made in the score stats panel, found again by
		// name.
		gameOverStats.streakRankButton = FindObject("Streak Rank Button");
		gameOverStats.timedRankButton = FindObject("Timed Rank Button");
		gameOverStats.trickShotRankButton = FindObject("Trick Shot Rank Button");

		// MyRival's level and credits, shown around games; the level animates the XP a game earned.
		GameObject nextCredit = AddButton(canvas, "Next Credit Button", () => gameManager.unlockCards());
		// The level panel gets this text as its next-credit text, inside the Next Credit button.
		Text nextCreditText = Label(nextCredit, "Next Credit", "");
		LevelPanel(canvas, "My Rival Level", nextCreditText);
		GameObject credits = Panel(canvas, "My Rival Credits");
		Label(credits, "My Rival Credit Amount", "CREDITS: 0");

		// Options starts active and hides itself once it has restored the saved settings.
		GameObject optionsScreen = Panel(canvas, "Options Screen");
		// Art makes a new object each call, so these shared variables are the only way the images
		// and the options fields hold the same sprite objects.
		Sprite musicOn = Art("Music On"), sfxOn = Art("SFX On"), recordingOn = Art("Recording On"), graphicsLow = Art("Graphics Low");
		// The options field is assigned here; the lambdas above that use it are only run when a
		// button is clicked.
		options = optionsScreen.AddComponent<GameOptions>();
		options.audioManager = audioManager;
		options.musicButton = AddButton(optionsScreen, "Music Button", () => options.toggleMusic(), musicOn).GetComponent<Image>();
		options.sfxButton = AddButton(optionsScreen, "SFX Button", () => options.toggleSFX(), sfxOn).GetComponent<Image>();
		options.recordingButton = AddButton(optionsScreen, "Recording Button", () => options.toggleRecording(), recordingOn).GetComponent<Image>();
		options.graphicsButton = AddButton(optionsScreen, "Graphics Button", () => options.toggleGraphics(), graphicsLow).GetComponent<Image>();
		// The pause screen's music and SFX buttons, made above, are shared with the options and
		// start on.
		options.pauseMusicButton = Find<Image>("Pause Music Button");
		options.pauseSfxButton = Find<Image>("Pause SFX Button");
		options.pauseMusicButton.sprite = musicOn;
		options.pauseSfxButton.sprite = sfxOn;
		options.musicOnSprite = musicOn;
		options.musicOffSprite = Art("Music Off");
		options.sfxOnSprite = sfxOn;
		options.sfxOffSprite = Art("SFX Off");
		// Must be set before BuildScene reads it for the recording functions, which BuildCanvas's
		// position before that line assures.
		options.recordingOffSprite = Art("Recording Off");
		options.graphicsLowSprite = graphicsLow;
		options.graphicsHighSprite = Art("Graphics High");
		AddButton(optionsScreen, "Everyplay Button", () => recording.ShowInterface());
		AddButton(optionsScreen, "Credits Button", () => menu.showCredits());
		// Sign Out and the Google Play button call the same method.
		AddButton(optionsScreen, "Sign Out Button", () => googlePlay.GPGButton());

		GameObject creditsScreen = Panel(canvas, "Credits Screen");
		Label(creditsScreen, "Credits Text", "A BASKETBALL GAME");
		AddButton(creditsScreen, "Close Credits Button", () => menu.closeCredits());

		// Four tutorial pages, then the page label, close button, page buttons and close arrow.
		GameObject tutorial = Panel(canvas, "Tutorial Screen");
		GameObject freeAim = Panel(tutorial, "Free Aim Tutorial");
		Label(freeAim, "Free Aim Tip", "FREE AIM: DRAG AWAY FROM THE HOOP AND DOWN, THEN LET GO TO SHOOT");
		GameObject timing = Panel(tutorial, "Timing Tutorial");
		Label(timing, "Timing Tip", "TIMING: DRAG BACK AND HOLD, THEN LET GO AT THE TOP OF THE POWER METER");
		AddButton(timing, "How To Move Button", () => menu.showMovementTutorial());
		GameObject movement = Panel(tutorial, "Movement Tutorial");
		Label(movement, "Movement Tip", "MOVE: HOLD THE MOVE BUTTON AND SLIDE IT; TAP IT TO TURN AROUND");
		GameObject complete = Panel(tutorial, "Tutorial Complete");
		Label(complete, "Tutorial Complete Text", "TUTORIAL COMPLETE!");
		AddButton(complete, "Continue Button", () => gameManager.quitButtonPressed());
		AddButton(complete, "Replay Tutorial Button", () => gameManager.rematchButtonPressed());
		Label(tutorial, "Tutorial Page", "1/3");
		AddButton(tutorial, "Close Tutorial Button", () => menu.closeTutorial());
		GameObject pageButtons = Panel(tutorial, "Page Buttons");
		AddButton(pageButtons, "Previous Page Button", () => menu.pageBackward());
		AddButton(pageButtons, "Next Page Button", () => menu.pageForward());
		GameObject closeArrow = Panel(tutorial, "Close Arrow");
		closeArrow.AddComponent<Animator>();

		// Confirm and Back belong to the canvas itself, not to any one screen.
		AddButton(canvas, "Confirm Button", () => gameManager.StartGameButtonPressed());
		AddButton(canvas, "Back Button", () => gameManager.backButtonPressed());
	}

	/// <summary>
	/// The mode settings: one panel a mode (GameSettings shows the chosen one), the side and team
	/// buttons, and the edit buttons of both sides.
	/// </summary>
	void BuildGameSettings(GameObject settings)
	{
		// GameSettings shows one mode panel; TeamSwipe sits on the same object.
		GameSettings gameSettings = settings.AddComponent<GameSettings>();
		TeamSwipe teamSwipe = settings.AddComponent<TeamSwipe>();
		// Uses the TeamSelection BuildScene made before calling BuildCanvas.
		teamSwipe.teamSelection = teamSelection;

		gameSettings.streakMode = Panel(settings, "Streak Settings");
		Label(gameSettings.streakMode, "Streak Rules", "STREAK: KEEP SCORING BEFORE THE 24 SECOND CLOCK RUNS OUT; ONE MISS ENDS IT");
		gameSettings.timedMode = Panel(settings, "Timed Settings");
		Label(gameSettings.timedMode, "Timed Rules", "TIMED: SCORE AS MANY AS YOU CAN IN 60 SECONDS WITH TIMING SHOTS");
		gameSettings.trickShotMode = Panel(settings, "Trick Shot Settings");
		Label(gameSettings.trickShotMode, "Trick Shot Rules", "TRICK SHOT: MOVE, TURN AND BOUNCE YOUR WAY IN; THREE MISSES END IT");
		// The practice panel was made earlier in BuildScene and is found by name.
		gameSettings.practiceMode = FindObject("Practice Settings");

		GameObject knockoutMode = Panel(settings, "Knockout Settings");
		gameSettings.knockoutMode = knockoutMode;
		// Each mode button has a label named as GameManager, Clock and Scoreboard look it up.
		Label(AddButton(knockoutMode, "Periods Button", () => gameManager.changePeriodAmount()), "Periods", "PERIODS: 1");
		// The starting length shows the first entry of KnockoutSeconds.
		Label(AddButton(knockoutMode, "Knockout Length Button", () => clock.changeClockTime()), "Knockout Length", "LENGTH: " + KnockoutSeconds[0] + " SEC");
		Label(AddButton(knockoutMode, "Knockout P1 Button", () => gameManager.toggleP1Control()), "Knockout P1 Control", "");
		Label(AddButton(knockoutMode, "Knockout P2 Button", () => gameManager.toggleP2Control()), "Knockout P2 Control", "");

		GameObject horseMode = Panel(settings, "Horse Settings");
		gameSettings.horseMode = horseMode;
		// The horse length button calls the scoreboard, and its label is the scoreboard's
		// horse-mode text.
		Label(AddButton(horseMode, "Horse Length Button", () => scoreboard.togglePigMode()), "Horse Length", "LENGTH: HORSE");
		Label(AddButton(horseMode, "Horse P1 Button", () => gameManager.toggleP1Control()), "Horse P1 Control", "");
		Label(AddButton(horseMode, "Horse P2 Button", () => gameManager.toggleP2Control()), "Horse P2 Control", "");

		AddButton(settings, "Switch Sides Button", () => gameManager.switchSides());
		Sprite editUnlocked = Art("Edit Unlocked");
		AddButton(settings, "Edit P1 Button", () => gameManager.editPlayer1(), editUnlocked);
		AddButton(settings, "Edit P2 Button", () => gameManager.editPlayer2(), editUnlocked);
		// The P1 and P2 team cycle buttons all call the one TeamSelection.
		AddButton(settings, "P1 Next Team Button", () => teamSelection.cycleForward());
		AddButton(settings, "P1 Previous Team Button", () => teamSelection.cycleBackward());
		AddButton(settings, "P2 Next Team Button", () => teamSelection.cycleForward());
		AddButton(settings, "P2 Previous Team Button", () => teamSelection.cycleBackward());
		// The locked text starts showing in the settings panel.
		Label(settings, "Locked", "LOCKED: UNLOCK ONE OF THIS TEAM'S UNIFORMS IN THE CARD SHOP");
	}

	void BuildMyRivalScreens(GameObject canvas)
	{
		GameObject screen = Panel(canvas, "My Rival Screen");
		// The label argument runs before LevelPanel, so "My Rival Next Credit" comes before the
		// level panel among the screen's children.
		LevelPanel(screen, "My Rival Screen Level", Label(screen, "My Rival Next Credit", ""));

		GameObject stats = Panel(screen, "My Rival Stats");
		// Five stat labels with their starting texts.
		CareerStats careerStats = stats.AddComponent<CareerStats>();
		careerStats.pointsTotal = Label(stats, "Points Total", "0");
		careerStats.shotsMade = Label(stats, "Shots Made", "0");
		careerStats.shotsAttempted = Label(stats, "Shots Attempted", "0");
		careerStats.shotPercentage = Label(stats, "Shot Percentage", "0.0");
		careerStats.record = Label(stats, "Record", "0 W - 0 L");

		GameObject buttons = Panel(screen, "My Rival Buttons");
		AddButton(buttons, "Edit Player Button", () => gameManager.editMyRivalFeatures());
		AddButton(buttons, "Team Colors Button", () => gameManager.editTeamColors());
		AddButton(buttons, "Card Shop Button", () => gameManager.unlockCards());

		// Starts active so its saved colours are applied at load; Menu.Start hides it.
		GameObject colorsScreen = Panel(canvas, "Team Colors Screen");
		EditTeamColors editTeamColors = colorsScreen.AddComponent<EditTeamColors>();
		editTeamColors.audioManager = audioManager;
		// The colours screen edits MyRival's team colours only.
		editTeamColors.teamColors = TeamObject(myRival).GetComponent<TeamColors>();
		editTeamColors.Colors.AddRange(TeamPalette);
		AddButton(colorsScreen, "Primary Color Button", () => editTeamColors.cyclePrimaryColor());
		AddButton(colorsScreen, "Secondary Color Button", () => editTeamColors.cycleSecondaryColor());
		AddButton(colorsScreen, "Tertiary Color Button", () => editTeamColors.cycleTertiaryColor());
	}

	/// <summary>
	/// A level display (level, XP, rank) under its own panel, which gainXP checks.
	/// </summary>
	void LevelPanel(GameObject parent, string name, Text nextCredit)
	{
		// The display's names come from the panel's: "Shop Level" gives "Shop Level Display",
		// "Shop Level Number", "Shop Level XP" and "Shop Level Rank", so each of the three panels
		// has its own names.
		GameObject panel = Panel(parent, name);
		GameObject displayObject = Panel(panel, name + " Display");
		LevelDisplay display = displayObject.AddComponent<LevelDisplay>();
		display.audioManager = audioManager;
		display.level = Label(displayObject, name + " Number", "0");
		display.xp = Label(displayObject, name + " XP", "");
		display.rank = Label(displayObject, name + " Rank", "");
		display.nextCredit = nextCredit;
	}

	/// <summary>
	/// The card shop: the scrolling card list (the scroll turns the cards into templates and lays
	/// out copies), the two IAP cards two levels under "IAP", and the shop's buttons and texts.
	/// </summary>
	void BuildCardShop(GameObject canvas)
	{
		// The card list comes before the shop window, so it has counted the cards when the window's
		// OnEnable reads the count.
		GameObject shop = Panel(canvas, "Card Shop");
		GameObject scrollObject = Panel(shop, "Cards");
		GameObject content = Panel(scrollObject, "Card List");
		// The shop window is made before any card, since Card gives each card the cardShop field.
		cardShop = Panel(shop, "Shop Window").AddComponent<CardShop>();
		cardShop.audioManager = audioManager;

		// Three texts the shop shows; the credit ones are also what PlayerProgress takes.
		Label(shop, "Credit Message", "YOU  HAVE  ZERO  CREDITS!");
		Label(shop, "Credit Amount", "CREDITS: 0");
		cardShop.creditText = Label(shop, "Shop Message", "");
		cardShop.totalCardsText = Label(shop, "Cards Unlocked", "");
		cardShop.IAPText = Label(shop, "IAP Text", "");
		Text shopLevelCredit = Label(shop, "Shop Next Credit", "");
		LevelPanel(shop, "Shop Level", shopLevelCredit);

		// Cards lay out side by side with 20 pixels between them.
		content.AddComponent<HorizontalLayoutGroup>().spacing = 20;
		content.AddComponent<CardsUnlocked>().cardShop = cardShop;
		// This scroll is what Host.Drag moves and Screen reads in on-screen order.
		cardList = scrollObject.AddComponent<InfiniteHorizontalScroll>();
		cardList.content = (RectTransform)content.transform;

		// Each item card sells MyRival's item of that slot and name; if none matches, Item gives
		// null and GetComponent throws.
		foreach ((string card, string slot, string item, int cost) in ItemCards)
		{
			SaveObject itemSave = Item(myRival, slot, item).GetComponent<SaveObject>();
			Card(content, card, cost, itemSave);
		}

		// Every uniform card, two a team, shares the one League Uniform SaveObject.
		SaveObject leagueUniform = Item(myRival, "Uniform", "League Uniform").GetComponent<SaveObject>();
		foreach (string team in Teams)
		{
			Card(content, team + " Away", UniformCardCost, leagueUniform).uniform = true;
			Card(content, team + " Home", UniformCardCost, leagueUniform).uniform = true;
		}

		GameObject iapPanel = Panel(shop, "IAP");
		GameObject iapCards = Panel(iapPanel, "IAP Cards");
		// The credits card has no item, so its list of items to unlock is empty.
		CardObject credits = Card(iapCards, "10 CREDITS", 0, null);
		credits.IAP = true;
		credits.consumable = true;
		// The MONEYBALL card sells MyRival's Moneyball item, the same one found by name for the
		// IAP component.
		CardObject moneyball = Card(iapCards, "MONEYBALL", 0, Item(myRival, "Basketball", "Moneyball").GetComponent<SaveObject>());
		moneyball.IAP = true;
		// Four animators of the IAP window, from the panel down to both cards.
		cardShop.IAPWindow.Add(iapPanel.AddComponent<Animator>());
		cardShop.IAPWindow.Add(iapCards.AddComponent<Animator>());
		cardShop.IAPWindow.Add(credits.gameObject.AddComponent<Animator>());
		cardShop.IAPWindow.Add(moneyball.gameObject.AddComponent<Animator>());

		// The same hide sprite is the toggle's starting image and the shop's IAPHide.
		Sprite iapHide = Art("IAP Hide");
		cardShop.IAPToggle = AddButton(shop, "IAP Toggle Button", () => cardShop.toggleIAP(), iapHide).GetComponent<Image>();
		cardShop.IAPHide = iapHide;
		cardShop.IAPShow = Art("IAP Show");
		// The equip button's label is the shop button text, starting as "EQUIP ITEM".
		cardShop.equipNowButton = AddButton(shop, "Equip Button", () => cardShop.itemAction());
		cardShop.shopButtonText = Label(cardShop.equipNowButton, "Shop Button Text", "EQUIP ITEM");
		cardShop.buyIAPButton = AddButton(shop, "Buy Button", () => cardShop.IAPAction());
		cardShop.restoreIAPButton = AddButton(shop, "Restore Purchases Button", () => iap.RestorePurchases());
	}

	/// <summary>
	/// A card: its button selects it, its first item to unlock is the item it sells.
	/// </summary>
	CardObject Card(GameObject parent, string name, int cost, SaveObject item)
	{
		// Each card is a panel under the given parent; with a 200 minimum width and 20 spacing,
		// three cards span at least 3 × 200 + 2 × 20 = 640 pixels.
		GameObject cardObject = Panel(parent, name);
		Image image = cardObject.AddComponent<Image>();
		image.sprite = Art("Card Back");
		// Button and CardObject are added before CardButton, whose Awake fetches both.
		cardObject.AddComponent<Button>();
		cardObject.AddComponent<LayoutElement>().minWidth = 200;
		CardObject card = cardObject.AddComponent<CardObject>();
		cardObject.AddComponent<CardButton>();
		card.audioManager = audioManager;
		card.cardShop = cardShop;
		card.cardImage = image;
		// The card shows its back first; its front is art named after the card.
		card.cardFront = Art(name);
		card.saveObject = item;
		if (item != null)
		{
			card.itemsToUnlock.Add(item);
		}
		// The outline starts hidden.
		card.cardOutline = Panel(cardObject, "Outline");
		card.cardOutline.SetActive(false);
		// The field's type is ObscuredInt, and reflection's SetValue does not apply conversions,
		// so an int must first be turned into one.
		SetSerialized(card, "itemCost", (ObscuredInt)cost);
		return card;
	}

	/// <summary>
	/// The edit screen of one side: the name button and the fourteen feature buttons, each with a
	/// label whose starting text is its prefix.
	/// </summary>
	void BuildEditScreen(GameObject canvas, string name)
	{
		GameObject screen = Panel(canvas, name);
		// No listener is given here; the name manager is wired to the click once it exists.
		GameObject nameButton = AddButton(screen, "Player Name Button", null);
		PlayerNameManager playerNameManager = nameButton.AddComponent<PlayerNameManager>();
		nameButton.GetComponent<Button>().onClick.AddListener(playerNameManager.buttonClicked);
		Text playerName = Label(nameButton, "Player Name", "");
		playerName.gameObject.AddComponent<UpdatePlayerName>().playerName = playerName;

		// Fourteen features, each adding its own manager and wiring its buttonClicked.
		Feature<FaceManager>(screen, "Face Button", "FACE", c => c.buttonClicked);
		Feature<HairStyleManager>(screen, "Hair Style Button", "HAIR STYLE", c => c.buttonClicked);
		Feature<HairFadeManager>(screen, "Hair Fade Button", "HAIR FADE", c => c.buttonClicked);
		Feature<FacialHairManager>(screen, "Facial Hair Button", "FACIAL HAIR", c => c.buttonClicked);
		Feature<HeadAccManager>(screen, "Head Acc Button", "HEAD ACC", c => c.buttonClicked);
		Feature<UniformManager>(screen, "Uniform Button", "UNIFORM", c => c.buttonClicked);
		Feature<BkArmAccManager>(screen, "Bk Arm Acc Button", "BK ARM ACC", c => c.buttonClicked);
		Feature<FrArmAccManager>(screen, "Fr Arm Acc Button", "FR ARM ACC", c => c.buttonClicked);
		Feature<BkLegAccManager>(screen, "Bk Leg Acc Button", "BK LEG ACC", c => c.buttonClicked);
		Feature<FrLegAccManager>(screen, "Fr Leg Acc Button", "FR LEG ACC", c => c.buttonClicked);
		Feature<SocksManager>(screen, "Socks Button", "SOCKS", c => c.buttonClicked);
		Feature<ShoesManager>(screen, "Shoes Button", "SHOES", c => c.buttonClicked);
		Feature<SkinColorManager>(screen, "Skin Color Button", "SKIN COLOR", c => c.buttonClicked);
		Feature<HairColorManager>(screen, "Hair Color Button", "HAIR COLOR", c => c.buttonClicked);
	}

	static void Feature<T>(GameObject screen, string name, string prefix, System.Func<T, UnityAction> click) where T : MonoBehaviour
	{
		// The button is made without a listener; the next line adds the component and takes its
		// click delegate.
		GameObject button = AddButton(screen, name, null);
		button.GetComponent<Button>().onClick.AddListener(click(button.AddComponent<T>()));
		// For "FACE" the label is "FACE Label" and reads "FACE"; its EditFeatureText points at the
		// label itself.
		Text label = Label(button, prefix + " Label", prefix);
		label.gameObject.AddComponent<EditFeatureText>().featureNumber = label;
	}

	// The move button as a plain tap: pointer down then up on it, which flips the direction.
	void TapMoveButton()
	{
		// All controllers are pressed before any is released, in the order myRival then P2.
		foreach (PlayerController controller in moveControllers)
		{
			controller.onMoveButtonPressed();
		}
		foreach (PlayerController controller in moveControllers)
		{
			controller.onMoveButtonUnpressed();
		}
	}

	// ---- building blocks ----

	GameObject Root(string name, bool isUI = false)
	{
		// Made inactive and listed in roots, so it is activated with the rest at the end of
		// BuildScene.
		GameObject root = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		root.SetActive(false);
		roots.Add(root);
		return root;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// With false the local position stays as set; each new child goes last, so sibling order
		// is creation order, which TeamObject and Screen rely on.
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static GameObject Panel(GameObject parent, string name)
	{
		// Like Child but with a RectTransform, for everything under the canvas.
		GameObject panel = new GameObject(name, typeof(RectTransform));
		panel.transform.SetParent(parent.transform, false);
		return panel;
	}

	static Text Label(GameObject parent, string name, string text)
	{
		// The label's object has the label's name, which is how Find<Text> reaches it.
		Text label = Panel(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject AddButton(GameObject parent, string name, UnityAction onClick, Sprite sprite = null)
	{
		GameObject button = Panel(parent, name);
		// Without a sprite the button's art is named after the button, as "Play Button".
		button.AddComponent<Image>().sprite = sprite ?? Art(name);
		Button component = button.AddComponent<Button>();
		// A null action adds no listener, for buttons wired after their component exists.
		if (onClick != null)
		{
			component.onClick.AddListener(onClick);
		}
		return button;
	}

	static AudioSource Sound(GameObject parent, string name)
	{
		// Each sound is an AudioSource on its own named child.
		return Child(parent, name).AddComponent<AudioSource>();
	}

	// Blank placeholder art: a sprite is just a named object.
	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static bool IsSold(string item)
	{
		// An item is sold if any item card names it, or if it is the League Uniform (the uniform
		// cards) or the Moneyball (the IAP card).
		foreach ((string card, string slot, string soldItem, int cost) in ItemCards)
		{
			if (soldItem == item)
			{
				return true;
			}
		}
		return item == "League Uniform" || item == "Moneyball";
	}

	static GameObject TeamObject(ShootBasketball shooter)
	{
		// The shooter's child 0 is Player and its child 0 the team; either one absent throws.
		return shooter.transform.GetChild(0).GetChild(0).gameObject;
	}

	static GameObject Item(ShootBasketball shooter, string slot, string item)
	{
		// Only the first slot and item of those names count; with no match the result is null.
		foreach (Transform slotTransform in TeamObject(shooter).transform)
		{
			if (slotTransform.name == slot)
			{
				foreach (Transform itemTransform in slotTransform)
				{
					if (itemTransform.name == item)
					{
						return itemTransform.gameObject;
					}
				}
			}
		}
		return null;
	}

	// Sets a private [SerializeField] field, as the scene file's saved values do.
	static void SetSerialized(object component, string field, object value)
	{
		// A wrong field name gives null from GetField and throws on SetValue; the value must match
		// the field's type.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}

	// The scripts that point at the game manager, which is made last.
	void JoinGameManager()
	{
		// Each of the eight scripts of a shooter is reached by component or by child name.
		foreach (ShootBasketball shooter in new[] { myRival, player2 })
		{
			shooter.gameManager = gameManager;
			shooter.GetComponent<PlayerController>().gameManager = gameManager;
			shooter.GetComponent<PlayerAnimator>().gameManager = gameManager;
			shooter.GetComponent<HideBall>().gameManager = gameManager;
			Find<BallPath>(shooter.gameObject, "Ball Path").gameManager = gameManager;
			Find<ShotAngleArrow>(shooter.gameObject, "Shot Angle Arrow").gameManager = gameManager;
			Find<ArrowColor>(shooter.gameObject, "Arrow").gameManager = gameManager;
			// Find with a parent searches the shooter's whole tree, including inactive objects,
			// for its first object of that name.
			Find<EditPlayerName>(shooter.gameObject, "Player").gameManager = gameManager;
		}
		// Every child of Spectators, so any one without a Spectator component throws here.
		foreach (Transform spectator in FindObject("Spectators").transform)
		{
			spectator.GetComponent<Spectator>().gameManager = gameManager;
		}
		clock.gameManager = gameManager;
		scoreboard.gameManager = gameManager;
		ads.gameManager = gameManager;
		// The commentary is reached through the game manager, which was given it above.
		gameManager.commentary.gameManager = gameManager;
		Find<CareerStats>("My Rival Stats").gameManager = gameManager;
		Find<GameOverStats>("Game Over Screen").gameManager = gameManager;
		Find<TeamSwipe>("Game Settings").gameManager = gameManager;
		menu.gameManager = gameManager;
	}
}

/// <summary>
/// Stands in for a card button's saved onClick target, which the engine keeps pointing at each
/// Instantiate copy's own card: every copy the card list lays out selects itself.
/// </summary>
public class CardButton : MonoBehaviour
{
	/// <summary>
	/// Runs when the card's root is activated; the Button and CardObject on this object must
	/// already be there, or GetComponent gives null and the call throws.
	/// </summary>
	private void Awake()
	{
		GetComponent<Button>().onClick.AddListener(GetComponent<CardObject>().selectItem);
	}
}
