/*
 * Applies a saved hair color to a sprite, lets the player cycle through colors, and stores the
 * choice per character in PlayerPrefs. The color number is a 1-based index into the HairColors
 * list and falls back to the preset when nothing is saved. Every change, and every edit-screen
 * event, is announced through UpdateHairColor for text displays.
 */
using UnityEngine;

public class HairColor : MonoBehaviour
{
    public HairColors                   hairColors;
    public SpriteRenderer               hairColor;
    string                              objectKey;

    public HairColorPreset              preset;

    public delegate void                FeatureText(int number);       
    public static event FeatureText     UpdateHairColor;

    /// <summary>
    /// 1-based: value n selects Colors[n-1], so valid values run from 1 to the list count.
    /// </summary>
    int                                 hairColorNumber = 1;

    void OnEnable()
    {
        HairColorManager.OnClicked += new HairColorManager.ClickAction(cycleHairColor);
        GameManager.EditMyRivalFeatures += new GameManager.GameStates(UpdateHairColorText);
        GameManager.EditPlayer1 += new GameManager.GameStates(UpdateHairColorText);
        GameManager.EditPlayer2 += new GameManager.GameStates(UpdateHairColorText);
        TeamSelection.UpdateTeam += new TeamSelection.CycleTeam(loadColor);
        loadColor();
    }

    void OnDisable()
    {
        HairColorManager.OnClicked -= new HairColorManager.ClickAction(cycleHairColor);        
        GameManager.EditMyRivalFeatures -= new GameManager.GameStates(UpdateHairColorText);
        GameManager.EditPlayer1 -= new GameManager.GameStates(UpdateHairColorText);
        GameManager.EditPlayer2 -= new GameManager.GameStates(UpdateHairColorText);
        TeamSelection.UpdateTeam -= new TeamSelection.CycleTeam(loadColor);
    }

    void Awake()
    {
        loadColor();
    }

    /// <summary>
    /// Does nothing while the parent object is inactive, so only a visible character changes.
    /// Example with four colors: 3 becomes 4, and 4 wraps back to 1.
    /// </summary>
    public void cycleHairColor()
    {
        if (transform.parent.gameObject.activeSelf)
        {
            if (hairColorNumber == hairColors.Colors.Count)
            {
                hairColorNumber = 1;
            }
            else
            {
                hairColorNumber++;
            }

            ChangeHairColor();            
            UpdateHairColor(hairColorNumber);                
            saveColor();
        }        
    }
    
    void ChangeHairColor()
    {
        hairColor.material.color = hairColors.Colors[hairColorNumber-1];
    }

    void saveColor()
    {
        PlayerPrefs.SetInt(objectKey, hairColorNumber);
    }

    void loadColor()
    {  
        // The key joins the root name, the grandparent name and "HairColor", so characters under
        // different roots or parents keep separate colors. It is rebuilt on each load, and loads
        // also run on team changes.
        objectKey = (transform.root.name + transform.parent.parent.name + "HairColor");

        if (PlayerPrefs.HasKey(objectKey))
        {
            hairColorNumber = PlayerPrefs.GetInt(objectKey);
            ChangeHairColor();
        }
        else
        {            
            hairColorNumber = preset.hairColorPreset;
            ChangeHairColor();
        }
    }

    void UpdateHairColorText()
    {
        UpdateHairColor(hairColorNumber);
    }
}
