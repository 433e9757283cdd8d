using System.Linq;
using UnityEngine;

/// <summary>
/// The scene's data, as the scene file would hold it: teams and colours, palettes, levels, clock
/// lengths, the look of the players, card costs, and the CPU's HORSE shots.
/// </summary>
public partial class Host
{
	// The P2 team object starts as the 25th team (TeamSelection counts from 25 without a saved team).
	static readonly string[] Teams =
	{
		"ARC", "BAY", "CAP", "DUN", "ELK", "FOX", "GUS", "HAW", "ION", "JAY",
		"KOI", "LYN", "MET", "NOR", "OWL", "PIK", "QUA", "RAM", "SUN", "TID",
		"UMB", "VAL", "WAV", "YAK", "ZEP"
	};

	// Primary, secondary and tertiary colour of each team, in the order of Teams. A black colour hides
	// the P2 items drawn in it.
	static readonly Color[,] TeamKits =
	{
		{ Rgb(200, 16, 46), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(0, 83, 155), Rgb(255, 199, 44), Rgb(255, 255, 255) },
		{ Rgb(0, 122, 51), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(93, 33, 130), Rgb(253, 185, 39), Rgb(255, 255, 255) },
		{ Rgb(0, 0, 0), Rgb(255, 255, 255), Rgb(206, 17, 65) },
		{ Rgb(206, 17, 65), Rgb(6, 25, 34), Rgb(255, 255, 255) },
		{ Rgb(0, 107, 182), Rgb(237, 23, 76), Rgb(255, 255, 255) },
		{ Rgb(224, 58, 62), Rgb(196, 214, 0), Rgb(0, 0, 0) },
		{ Rgb(0, 45, 98), Rgb(227, 24, 55), Rgb(255, 255, 255) },
		{ Rgb(253, 185, 39), Rgb(0, 45, 98), Rgb(255, 255, 255) },
		{ Rgb(229, 95, 32), Rgb(29, 17, 96), Rgb(255, 255, 255) },
		{ Rgb(12, 35, 64), Rgb(158, 162, 162), Rgb(0, 0, 0) },
		{ Rgb(134, 0, 56), Rgb(253, 187, 48), Rgb(0, 0, 0) },
		{ Rgb(0, 71, 27), Rgb(255, 255, 255), Rgb(186, 150, 83) },
		{ Rgb(35, 97, 146), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(0, 125, 197), Rgb(196, 206, 211), Rgb(0, 0, 0) },
		{ Rgb(152, 0, 46), Rgb(0, 0, 0), Rgb(255, 255, 255) },
		{ Rgb(0, 120, 140), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(29, 66, 138), Rgb(200, 16, 46), Rgb(255, 255, 255) },
		{ Rgb(0, 43, 92), Rgb(0, 125, 195), Rgb(255, 255, 255) },
		{ Rgb(95, 37, 159), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(229, 96, 32), Rgb(0, 0, 0), Rgb(255, 255, 255) },
		{ Rgb(0, 140, 90), Rgb(255, 255, 255), Rgb(0, 0, 0) },
		{ Rgb(111, 38, 61), Rgb(255, 183, 27), Rgb(255, 255, 255) },
		{ Rgb(206, 17, 65), Rgb(255, 255, 255), Rgb(0, 0, 0) }
	};

	// MyRival's default team and kit; the team-colours screen steps them through TeamPalette.
	const string MyRivalTeam = "CTY";
	static readonly Color[] MyRivalKit = { Rgb(200, 16, 46), Rgb(255, 255, 255), Rgb(0, 0, 0) };

	static readonly Color[] TeamPalette =
	{
		Rgb(200, 16, 46), Rgb(255, 255, 255), Rgb(0, 0, 0), Rgb(0, 83, 155), Rgb(0, 122, 51),
		Rgb(253, 185, 39), Rgb(93, 33, 130), Rgb(229, 95, 32), Rgb(158, 162, 162), Rgb(0, 43, 92)
	};

	static readonly Color[] HairPalette =
	{
		Rgb(20, 16, 14), Rgb(74, 48, 30), Rgb(140, 94, 52), Rgb(214, 170, 92), Rgb(160, 52, 28), Rgb(190, 190, 190)
	};

	static readonly Color[] SkinPalette =
	{
		Rgb(255, 219, 172), Rgb(241, 194, 125), Rgb(224, 172, 105), Rgb(198, 134, 66), Rgb(141, 85, 36), Rgb(88, 52, 28)
	};

	// XP needed to pass each level, and the rank shown at it; one entry a level. Every level takes 100 XP,
	// as the credit texts count (one credit a level), and each rank holds for 50 of the 550 levels.
	static readonly int[] LevelXP = Enumerable.Repeat(100, 550).ToArray();

	static readonly string[] RankNames = new[]
	{
		"ROOKIE", "BENCH PLAYER", "SIXTH MAN", "ROLE PLAYER", "STARTER", "SHARPSHOOTER", "ALL-STAR", "SUPERSTAR", "MVP", "LEGEND", "HALL OF FAMER"
	}.SelectMany(rank => Enumerable.Repeat(rank, 50)).ToArray();

	// The two knockout lengths the length button switches between.
	static readonly float[] KnockoutSeconds = { 30, 60 };

	// Each slot of a player and its items; the first item is the one shown without a saved choice.
	static readonly string[][] Slots =
	{
		new[] { "Face", "Face 1", "Face 2", "Face 3" },
		new[] { "Hair", "Buzz Cut", "Afro", "Cornrows" },
		new[] { "HairFade", "No Fade", "Fade" },
		new[] { "FacialHair", "Clean Shaven", "Goatee", "Beard" },
		new[] { "HeadAcc", "No Head Acc", "Headband" },
		new[] { "Uniform", "Team Uniform", "League Uniform" },
		new[] { "BkArmAcc", "No Bk Arm Acc", "Shooting Sleeve" },
		new[] { "FrArmAcc", "No Fr Arm Acc", "Wristband" },
		new[] { "BkLegAcc", "No Bk Leg Acc", "Knee Pad" },
		new[] { "FrLegAcc", "No Fr Leg Acc", "Leg Sleeve" },
		new[] { "Socks", "Low Socks", "Team Socks" },
		new[] { "Shoes", "Classic Shoes", "Team Shoes" }
	};

	// MyRival alone has the ball slot; the Moneyball is bought, never given.
	static readonly string[] BallSlot = { "Basketball", "Orange Ball", "Moneyball" };

	// Items drawn in a team colour: 1 primary, 2 secondary, 3 tertiary.
	static readonly (string item, int color)[] TeamColoredItems =
	{
		("Team Uniform", 1), ("Headband", 1), ("Shooting Sleeve", 2), ("Wristband", 2),
		("Knee Pad", 3), ("Leg Sleeve", 3), ("Team Socks", 2), ("Team Shoes", 3)
	};

	// Items in the hair colour.
	static readonly string[] HairItems = { "Buzz Cut", "Afro", "Cornrows", "Fade", "Goatee", "Beard" };

	// Cards that unlock a locked MyRival item for credits: card name, slot, item, cost.
	static readonly (string card, string slot, string item, int cost)[] ItemCards =
	{
		("CORNROWS", "Hair", "Cornrows", 2),
		("BEARD", "FacialHair", "Beard", 1),
		("HEADBAND", "HeadAcc", "Headband", 1),
		("SHOOTING SLEEVE", "BkArmAcc", "Shooting Sleeve", 2),
		("WRISTBAND", "FrArmAcc", "Wristband", 1),
		("KNEE PAD", "BkLegAcc", "Knee Pad", 1),
		("LEG SLEEVE", "FrLegAcc", "Leg Sleeve", 2),
		("TEAM SHOES", "Shoes", "Team Shoes", 3)
	};

	// Every team's away and home uniform card costs this; they unlock the League Uniform item.
	const int UniformCardCost = 2;

	// The CPU's HORSE shots: direction, x position, angle in degrees and force; each scores from
	// its spot (the CPU adds up to 20 either way, and mirrors half of them).
	static readonly ShotData[] CPUHorseShots =
	{
		Shot(-1, 3.25f, 45, 540),
		Shot(-1, 4.5f, 40, 589),
		Shot(-1, 2.5f, 40, 522),
		Shot(-1, 1.5f, 50, 477),
		Shot(-1, 0f, 55, 420),
		Shot(-1, -2f, 60, 323)
	};

	static ShotData Shot(int direction, float position, float angle, float power)
	{
		return new ShotData { shotDirection = direction, position = position, shotAngle = angle, shotPower = power };
	}

	static Color Rgb(int r, int g, int b)
	{
		return new Color(r / 255f, g / 255f, b / 255f);
	}
}
