using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One team's three kit colours.
/// </summary>
[System.Serializable]
public class TeamColorData
{
	public Color primaryTeamColor;
	public Color secondaryTeamColor;
	public Color tertiaryTeamColor;
}

/// <summary>
/// Every team's colours, one entry a team in the order of TeamSelection.Teams.
/// </summary>
public class AllTeamColors : MonoBehaviour
{
	public List<TeamColorData> Colors = new List<TeamColorData>();
}
