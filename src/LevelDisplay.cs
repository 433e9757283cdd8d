/*
 * Shows the player's level, XP, rank and the XP left until the next credit. updateXP redraws at
 * once. gainXP instead runs a coroutine that counts the gained XP up one point per tick, asking
 * GetNextLevel and GetNextRank for level thresholds and rank names and raising AddCredit for each
 * credit earned. LevelComplete fires when the count-up ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelDisplay : MonoBehaviour
{
    public AudioManager         audioManager;
    public Text                 level;
    public Text                 xp;
    public Text                 rank;
    public Text                 nextCredit;

    public delegate void        LevelStatus();
    public static event         LevelStatus LevelComplete;

    /// <summary>
    /// Returns the XP needed for a level; a result of 0 or less counts as no further level.
    /// </summary>
    public delegate int         LevelUp(int level);
    public static event         LevelUp GetNextLevel;

    public delegate string      RankUp(int level);
    public static event         RankUp GetNextRank;

    public delegate void        Credits(int amount);
    public static event         Credits AddCredit;

    void OnEnable()
    {
        PlayerProgress.UpdateXP += new PlayerProgress.DisplayXP(updateXP);
        PlayerProgress.GainXP += new PlayerProgress.DisplayXP(gainXP);
        GameManager.Unpaused += new GameManager.GameStates(updateCreditText);
        UnityAds.AdWatched += new UnityAds.AdEvent(updateCreditText);
    }

    void OnDisable()
    {
        PlayerProgress.UpdateXP -= new PlayerProgress.DisplayXP(updateXP);
        PlayerProgress.GainXP -= new PlayerProgress.DisplayXP(gainXP);
        GameManager.Unpaused -= new GameManager.GameStates(updateCreditText);
        UnityAds.AdWatched -= new UnityAds.AdEvent(updateCreditText);
    }

    void updateXP(int playerLevel, int xpAmount, int nextLevel, string rankName, int xpGained)
    {
        level.text = playerLevel.ToString();
        xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP";
        rank.text = rankName;
    }

    void gainXP(int playerLevel, int xpAmount, int nextLevel, string rankName, int xpGained)
    {
        // Skips the count-up entirely while the parent panel is hidden.
        if (transform.parent.gameObject.activeSelf)
        {
            StartCoroutine(updateXPDisplay(playerLevel, xpAmount, nextLevel, rankName, xpGained));
        }
    }

    IEnumerator updateXPDisplay(int playerLevel, int xpAmount, int nextLevel, string rankName, int xpGained)
    {
        level.text = playerLevel.ToString();

        if (xpGained > 0)
        {
            xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP + " + xpGained;
        }
        else
        {
            xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP";
        }
                
        rank.text = rankName;

        // The loop count is fixed here because xpGained is decremented inside the loop to show the
        // bonus still to come.
        int tempXPGained = xpGained;

        yield return new WaitForSeconds(1);

        for (int i = 0; i < tempXPGained; i++ )
        {
            // Example: xpAmount 48, nextLevel 50, xpGained 3. The first tick reaches 49. The
            // second reaches 50, where the level-up branch resets XP to 0 and fetches the next
            // threshold. The third leaves 1 XP with nothing left to add.
            xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP + " + xpGained;
            xpAmount++;
            xpGained--;

            yield return new WaitForSeconds(0.05f);

            // Reaching the threshold grants a level and one credit. XP resets to 0 and the next
            // threshold is fetched for the level reached, so the gain can carry across several levels.
            // On the last level (no threshold after it) XP goes on, a credit every 100.
            if (xpAmount == nextLevel && GetNextLevel(playerLevel + 1) > 0)
            {
                audioManager.levelUpSFX.Play();
                audioManager.CrowdCheer();
                
                if (xpGained == 0)
                {
                    xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP";
                }
                else
                {
                    xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP + " + xpGained;
                }

                playerLevel++;
                xpAmount = 0;
                nextLevel = GetNextLevel(playerLevel);
                level.text = playerLevel.ToString();
                rank.text = "LEVEL UP!";
                // Keeps "LEVEL UP!" on screen for a second before the new rank name replaces it.
                yield return new WaitForSeconds(1);
                rankName = GetNextRank(playerLevel);
                rank.text = rankName;
                AddCredit(1);
            }
            else if (xpAmount % 100 == 0)
            {
                audioManager.creditSFX.Play();                
                AddCredit(1);                
            }
            else
            {
                audioManager.xpSFX.Play();
            }
        }

        level.text = playerLevel.ToString();
        xp.text = xpAmount.ToString() + "/" + nextLevel.ToString() + " XP";
        rank.text = rankName;

        // Example: ending at 230 XP with no credits saved shows 100 - 30 = 70 XP until the next
        // credit; with any credits saved, the shop prompt shows instead.
        if (ObscuredPrefs.GetInt("creditAmount") == 0)
        {            
            nextCredit.text = ((100-(xpAmount%100)).ToString()) + " XP UNTIL NEXT CREDIT";
        }
        else
        {
            nextCredit.text = "TAP TO VISIT THE CARD SHOP!";
        }

        yield return new WaitForSeconds(0.5f);
        LevelComplete();
    }

    void updateCreditText()
    {
        // Recomputes from the saved playerXP total rather than the on-screen count, so a saved 230
        // shows 70.
        nextCredit.text = ((100 - ((ObscuredPrefs.GetInt("playerXP")) % 100)).ToString()) + " XP UNTIL NEXT CREDIT";
    }
}
