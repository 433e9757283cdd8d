/*
 * Runs only on an object whose root is named P2. It finds the shared AllTeamColors through the
 * teamColors tag and copies the primary, secondary and tertiary colours of the team saved under
 * P2Team. It reloads whenever TeamSelection raises ResetTeam, and raises loadTeamColors after each
 * load.
 */
using UnityEngine;

public class TeamColors : MonoBehaviour
{
    AllTeamColors allColors;

    public Color primaryTeamColor;
    public Color secondaryTeamColor;
    public Color tertiaryTeamColor;

    public delegate void UpdateColors();
    public static event UpdateColors loadTeamColors;

    void OnEnable()
    {
        TeamSelection.ResetTeam += loadColors;
    }

    void OnDisable()
    {
        TeamSelection.ResetTeam -= loadColors;
    }

    void Start()
    {
        if (transform.root.name == "P2"){
            allColors = GameObject.FindGameObjectWithTag("teamColors").GetComponent<AllTeamColors>();
            loadColors();
        }
    }

    void loadColors()
    {
        if (transform.root.name == "P2"){
            if (PlayerPrefs.HasKey("P2Team"))
            {
                // P2Team is 1-based, so team 1 reads entry 0.
                primaryTeamColor = allColors.Colors[PlayerPrefs.GetInt("P2Team") - 1].primaryTeamColor;
                secondaryTeamColor = allColors.Colors[PlayerPrefs.GetInt("P2Team") - 1].secondaryTeamColor;
                tertiaryTeamColor = allColors.Colors[PlayerPrefs.GetInt("P2Team") - 1].tertiaryTeamColor;
            }
            // Raised even when no team is saved, in which case the inspector colours stay in
            // place.
            loadTeamColors();
        }
    }
}
