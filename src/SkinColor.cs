/*
 * Gives a character part a skin colour chosen from a shared SkinColors list, applies it to both
 * the skin and the arm sprites, and saves it in PlayerPrefs under a key built from the root,
 * parent and object names. When no value is saved, a random colour is picked and stored at once.
 * Later, each SkinColorManager click steps to the next colour while the parent is active, and
 * UpdateSkinColor reports the 1-based number to the GameManager edit screens.
 */
using UnityEngine;

public class SkinColor : MonoBehaviour
{
    public SkinColors skinColors;
    public SpriteRenderer skinColor;
    public SpriteRenderer armColor;

    public int preset = 1;

    string objectKey;
    /// <summary>
    /// A 1-based index into skinColors.Colors; ChangeSkinColor subtracts one before indexing.
    /// </summary>
    int skinColorNumber = 1;

    public delegate void FeatureText(int number);
    public static event FeatureText UpdateSkinColor;

    void OnEnable()
    {
        SkinColorManager.OnClicked += cycleSkinColor;
        GameManager.EditMyRivalFeatures += UpdateSkinColorText;
        GameManager.EditPlayer1 += UpdateSkinColorText;
        GameManager.EditPlayer2 += UpdateSkinColorText;
        TeamSelection.UpdateTeam += loadColor;
    }

    void OnDisable()
    {
        SkinColorManager.OnClicked -= cycleSkinColor;
        GameManager.EditMyRivalFeatures -= UpdateSkinColorText;
        GameManager.EditPlayer1 -= UpdateSkinColorText;
        GameManager.EditPlayer2 -= UpdateSkinColorText;
        TeamSelection.UpdateTeam -= loadColor;
    }

    void Awake()
    {
        loadColor();
    }

    public void cycleSkinColor()
    {
        if (transform.parent.gameObject.activeSelf == true)
        {
            // Wraps from the last colour back to the first; with 4 colours, 4 becomes 1.
            if (skinColorNumber == skinColors.Colors.Count)
            {
                skinColorNumber = 1;
            }
            else
            {
                skinColorNumber++;
            }
            ChangeSkinColor();

            // The event is raised without a null check, so it must have a subscriber by the time a
            // click reaches here.
            UpdateSkinColor(skinColorNumber);
            saveColor();
        }
    }

    void ChangeSkinColor() 
    {
        skinColor.material.color = skinColors.Colors[skinColorNumber - 1];
        armColor.material.color = skinColor.material.color;
    }

    void saveColor()
    {
        PlayerPrefs.SetInt(objectKey, skinColorNumber);
    }

    void loadColor()
    {
        // The key is rebuilt on every load, so renaming the root, the parent or this object loses
        // the saved colour.
        objectKey = transform.root.name + transform.parent.name + this.name;

        if (PlayerPrefs.HasKey(objectKey))
        {
            skinColorNumber = PlayerPrefs.GetInt(objectKey);
            ChangeSkinColor();
        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, so this picks a number
            // from 1 to Count inclusive.
            preset = UnityEngine.Random.Range(1, skinColors.Colors.Count + 1);
            skinColorNumber = preset;
            ChangeSkinColor();
            saveColor();
        }
    }

    void UpdateSkinColorText()
    {
        UpdateSkinColor(skinColorNumber);
    }
}
