using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Loads, updates and saves XP, level and credits. It answers level, rank and credit requests from
/// other components through static events.
/// </summary>
public class PlayerProgress : MonoBehaviour 
{
	public AudioManager audioManager;

	/// <summary>
	/// Indexed by playerLevel, so nextLevel and rankName need an entry for every level the player
	/// can reach.
	/// </summary>
	public int[] nextLevel; // the array with all the xp values for each level

	public string[] rankName; // just a list of the rank titles

	public Text creditText;
	public Text creditAmountText;
	public Text globalCreditAmountText;

	private ObscuredInt playerXP = 0; // player's current xp (PlayerPrefs)
	private ObscuredInt playerLevel = 0; // player's current level (PlayerPrefs)

	private ObscuredInt credits = 0;

	private ObscuredInt tempXP; // used to display the xp bar moving
	private ObscuredInt tempLevel; // used to display the xp bar moving

	public delegate void DisplayXP(int level, int xp, int nextLevel, string rank, int xpGained);
	/// <summary>
	/// Fires the event to update the current xp on the xp bar.
	/// </summary>
	public static event DisplayXP UpdateXP;
	public static event DisplayXP GainXP;

	private void OnEnable()
	{
		Scoreboard.AddXP += new Scoreboard.IncreaseXP(addXP);
		GameManager.EditMyRival += new GameManager.GameStates(updateXP);
		GameManager.UnlockCards +=new GameManager.GameStates(updateXP);
		LevelDisplay.GetNextLevel += new LevelDisplay.LevelUp(returnLevel);
		LevelDisplay.GetNextRank += new LevelDisplay.RankUp(returnRank);
		LevelDisplay.AddCredit += new LevelDisplay.Credits(addCredit);
		CardObject.unlockObject += new CardObject.CreditCheck(checkCredits);
		UnityAds.AddXP += new UnityAds.Reward(addXP);
		UnityAds.AddCredit += new UnityAds.Reward(addCredit);
		UnityIAP.AddCredit += new UnityIAP.ConsumableIAP(addCredit);
	}

	private void OnDisable()
	{
		Scoreboard.AddXP -= new Scoreboard.IncreaseXP(addXP);
		GameManager.EditMyRival -= new GameManager.GameStates(updateXP);
		GameManager.UnlockCards -= new GameManager.GameStates(updateXP);
		LevelDisplay.GetNextLevel -= new LevelDisplay.LevelUp(returnLevel);
		LevelDisplay.GetNextRank -= new LevelDisplay.RankUp(returnRank);
		LevelDisplay.AddCredit -= new LevelDisplay.Credits(addCredit);
		CardObject.unlockObject -= new CardObject.CreditCheck(checkCredits);
		UnityAds.AddXP -= new UnityAds.Reward(addXP);
		UnityAds.AddCredit -= new UnityAds.Reward(addCredit);
		UnityIAP.AddCredit -= new UnityIAP.ConsumableIAP(addCredit);
	}

	private void Start() 
	{
		if(ObscuredPrefs.HasKey("playerXP")) // if we have an xp value stored
		{
			playerXP = ObscuredPrefs.GetInt("playerXP"); // grab it
		}

		if(ObscuredPrefs.HasKey("playerLevel")) // if we have a level value stored
		{
			playerLevel = ObscuredPrefs.GetInt("playerLevel"); // grab it
		}

		// With no stored credit amount, the credit texts are left as they are.
		if(ObscuredPrefs.HasKey("creditAmount"))
		{
			credits = ObscuredPrefs.GetInt("creditAmount");

			if(credits == 0)
			{
				// Shows the XP remaining to the next multiple of 100, using the stored XP. For
				// example, 250 XP shows 50.
				creditText.text = "YOU  HAVE  ZERO  CREDITS!" + '\n' + (100 - (ObscuredPrefs.GetInt("playerXP") % 100)).ToString() + "  XP  UNTIL  NEXT  CREDIT";
			}
			else
			{
				creditText.text = "CHOOSE  A  CARD!";
			}
			creditAmountText.text = "CREDITS: " + credits.ToString();
			globalCreditAmountText.text = "CREDITS: " + credits.ToString();
		}

		UpdateXP(playerLevel,playerXP,nextLevel[playerLevel],rankName[playerLevel],0); // send the xp and level to the xp bar
	}

	/// <summary>
	/// Increases the amount of xp the player has.
	/// </summary>
	/// <param name="xp">Xp.</param>
	private void addXP(int xp)
	{
		// Fired before the XP is added, so listeners get the old level and XP plus the gain and
		// can animate from there.
		GainXP(playerLevel,playerXP,nextLevel[playerLevel],rankName[playerLevel],xp);

		playerXP += xp; // add the xp gained

		// A gain can cross several levels and the excess carries over. With thresholds of 25 and
		// 50, 0 + 110 leaves 35 XP at level 2. The last level in the table is the highest: XP goes
		// on adding up there.
		while(playerLevel < nextLevel.Length - 1 && playerXP >= nextLevel[playerLevel]) // while the xp reaches the next rank, increase the rank
		{
			playerXP -= nextLevel[playerLevel];
			playerLevel += 1;
		}
		// Saved on every gain, whether or not a level was reached.
		ObscuredPrefs.SetInt("playerXP",playerXP); // store the new xp amount
		ObscuredPrefs.SetInt("playerLevel",playerLevel); // store the new level
	}

	/// <summary>
	/// Sends updated xp and level to the xp bar.
	/// </summary>
	private void updateXP()
	{
		UpdateXP(playerLevel,playerXP,nextLevel[playerLevel],rankName[playerLevel],0); // send the xp and level to the xp bar
	}

	/// <summary>
	/// Returns the nextLevel variable of a level, or 0 past the last level in the table.
	/// </summary>
	/// <returns>The level.</returns>
	private int returnLevel(int level)
	{
		return level < nextLevel.Length ? nextLevel[level] : 0; // returns the next level value
	}

	/// <summary>
	/// Returns the rank string of a level.
	/// </summary>
	/// <returns>The rank.</returns>
	private string returnRank(int level)
	{
		return rankName[level]; // returns the rank
	}

	/// <summary>
	/// Adds the credit to the player.
	/// </summary>
	private void addCredit(int amount)
	{
		// Level display, ads and purchases all add credits here, and the total is saved
		// immediately.
		credits += amount;
		creditText.text = "CHOOSE  A  CARD!";
		creditAmountText.text = "CREDITS: " + credits.ToString();
		globalCreditAmountText.text = "CREDITS: " + credits.ToString();
		ObscuredPrefs.SetInt("creditAmount",credits);
		audioManager.creditSFX.Play();
	}

	/// <summary>
	/// Checks that the player has credit avaliable.
	/// </summary>
	/// <returns>The credits.</returns>
	/// <param name="cost">cost, the cost of purchasing the card.</param>

	private bool checkCredits(int cost)
	{
		// Credits are deducted and saved only when they cover the cost. The return value tells the
		// card whether to unlock.
		if(credits >= cost)
		{
			credits -= cost;
			if(credits == 0)
			{
				creditText.text = "NO  MORE  CREDITS!" + '\n' + (100 - (ObscuredPrefs.GetInt("playerXP") % 100)).ToString() + "  XP  UNTIL  NEXT  CREDIT";
			}
			else
			{
				creditText.text = "CHOOSE  A  CARD!";
			}
			creditAmountText.text = "CREDITS: " + credits.ToString();
			globalCreditAmountText.text = "CREDITS: " + credits.ToString();
			ObscuredPrefs.SetInt("creditAmount",credits);
			audioManager.unlockSFX.Play();
			return true;
		}
		else
		{
			// On failure nothing is deducted or saved.
			creditText.text = "NOT  ENOUGH  CREDITS!" + '\n' + (100 - (ObscuredPrefs.GetInt("playerXP") % 100)).ToString() + "  XP  UNTIL  NEXT  CREDIT";
			return false;
		}
	}
}
