using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The team-colours screen: its buttons step MyRival's primary, secondary and tertiary colours
/// through the palette, and the chosen palette indices are saved and restored at load.
/// </summary>
public class EditTeamColors : MonoBehaviour
{
	public AudioManager audioManager;
	public TeamColors teamColors;
	public List<Color> Colors = new List<Color>();

	private int primaryColorNumber;
	private int secondaryColorNumber;
	private int tertiaryColorNumber;

	public delegate void UpdateColor();
	public static event UpdateColor UpdateTeamColor;

	void Awake()
	{
		// The screen starts active and Menu.Start hides it, so this runs at load. Without a saved
		// index the colour stays as set on TeamColors and the index starts at its palette entry.
		primaryColorNumber = Colors.IndexOf(teamColors.primaryTeamColor);
		secondaryColorNumber = Colors.IndexOf(teamColors.secondaryTeamColor);
		tertiaryColorNumber = Colors.IndexOf(teamColors.tertiaryTeamColor);

		if (PlayerPrefs.HasKey("MyRivalPrimaryColor"))
		{
			primaryColorNumber = PlayerPrefs.GetInt("MyRivalPrimaryColor");
			teamColors.primaryTeamColor = Colors[primaryColorNumber];
		}

		if (PlayerPrefs.HasKey("MyRivalSecondaryColor"))
		{
			secondaryColorNumber = PlayerPrefs.GetInt("MyRivalSecondaryColor");
			teamColors.secondaryTeamColor = Colors[secondaryColorNumber];
		}

		if (PlayerPrefs.HasKey("MyRivalTertiaryColor"))
		{
			tertiaryColorNumber = PlayerPrefs.GetInt("MyRivalTertiaryColor");
			teamColors.tertiaryTeamColor = Colors[tertiaryColorNumber];
		}

		UpdateTeamColor();
	}

	public void cyclePrimaryColor()
	{
		audioManager.buttonClickSFX.Play();
		primaryColorNumber = nextColor(primaryColorNumber, "MyRivalPrimaryColor");
		teamColors.primaryTeamColor = Colors[primaryColorNumber];
		UpdateTeamColor();
	}

	public void cycleSecondaryColor()
	{
		audioManager.buttonClickSFX.Play();
		secondaryColorNumber = nextColor(secondaryColorNumber, "MyRivalSecondaryColor");
		teamColors.secondaryTeamColor = Colors[secondaryColorNumber];
		UpdateTeamColor();
	}

	public void cycleTertiaryColor()
	{
		audioManager.buttonClickSFX.Play();
		tertiaryColorNumber = nextColor(tertiaryColorNumber, "MyRivalTertiaryColor");
		teamColors.tertiaryTeamColor = Colors[tertiaryColorNumber];
		UpdateTeamColor();
	}

	/// <summary>
	/// The next palette index, wrapping from the last colour to the first, saved under key.
	/// </summary>
	int nextColor(int number, string key)
	{
		number = (number + 1) % Colors.Count;
		PlayerPrefs.SetInt(key, number);
		return number;
	}
}
