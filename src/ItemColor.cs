/*
 * Paints a sprite with one of a TeamColors component's three colors, picking the first flag set
 * among primary, secondary and tertiary. Start applies the color on every object. The event
 * handlers reapply it only on certain roots: color edits only under "MyRival", and team or color
 * reloads only under "P2".
 */
using UnityEngine;

public class ItemColor : MonoBehaviour
{
    public SpriteRenderer           itemColor;
    public TeamColors               teamColors;

    /// <summary>
    /// Defaults to true, so a secondary or tertiary item needs this unticked; otherwise primary
    /// wins.
    /// </summary>
    public bool                     primaryColor = true;
    public bool                     secondaryColor;
    public bool                     tertiaryColor;    

    void OnEnable()
    {
        EditTeamColors.UpdateTeamColor += new EditTeamColors.UpdateColor(updateTeamColor);
        TeamSelection.UpdateTeam += new TeamSelection.CycleTeam(updateTeamColors);
        TeamColors.loadTeamColors += new TeamColors.UpdateColors(updateTeamColors);
        // Both run on enable so the item picks up colors changed while it was disabled, each still
        // limited to its own root.
        updateTeamColors();
        updateTeamColor();
    }

    void OnDisable()
    {
        EditTeamColors.UpdateTeamColor -= new EditTeamColors.UpdateColor(updateTeamColor);
        TeamSelection.UpdateTeam -= new TeamSelection.CycleTeam(updateTeamColors);
        TeamColors.loadTeamColors -= new TeamColors.UpdateColors(updateTeamColors);
    }	

    void Start()
    {
        if (primaryColor)
        {
            itemColor.material.color = teamColors.primaryTeamColor;
        }
        else if (secondaryColor)
        {
            itemColor.material.color = teamColors.secondaryTeamColor;
        }
        else if (tertiaryColor)
        {
            itemColor.material.color = teamColors.tertiaryTeamColor;
        }        
    }
    
	void updateTeamColor()
	{
		if (transform.root.name == "MyRival")
		{
			if (primaryColor)
			{
				itemColor.material.color = teamColors.primaryTeamColor;
			}
			else if (secondaryColor)
			{
				itemColor.material.color = teamColors.secondaryTeamColor;
			}
			else if (tertiaryColor)
			{
				itemColor.material.color = teamColors.tertiaryTeamColor;
			}
		}
	}

	void updateTeamColors()
	{        
		if (transform.root.name == "P2")
		{
			if (primaryColor)
			{
				itemColor.material.color = teamColors.primaryTeamColor;
			}
			else if (secondaryColor)
			{
				itemColor.material.color = teamColors.secondaryTeamColor;
			}
			else if (tertiaryColor)
			{
				itemColor.material.color = teamColors.tertiaryTeamColor;
			}
		}
	}
}
