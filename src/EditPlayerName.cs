/*
 * Edits and publishes a player's display name. editTeamName opens the on-screen keyboard prefilled
 * with the stored name. Update polls the keyboard until it is done, then stores the upper-cased
 * result in PlayerPrefs under the root name + object name + "name". updatePlayerName raises
 * UpdateName for the edit screens, and sendPlayerName raises SendP1Name or SendP2Name according to
 * which side this character plays. When nothing is stored, MyRival falls back to
 * gameManager.userName and other roots to "PLAYER 2".
 */
using UnityEngine;

public class EditPlayerName : MonoBehaviour
{
	public GameManager gameManager;
	private TouchScreenKeyboard keyboard;
	private bool savePlayerName;
	private string playerName;
	/// <summary>
	/// Longest stored name; longer input is cut, so 20 typed characters keep the first 15.
	/// </summary>
	private int maxLength = 15;
	private string saveKey;
	private string userName = "PLAYER";

	public delegate void PlayerName(string name);
	public static event PlayerName UpdateName;
	public static event PlayerName SendP1Name;
	public static event PlayerName SendP2Name;

	void OnEnable()
	{
		PlayerNameManager.OnClicked += editTeamName;
		GameManager.EditMyRivalFeatures += updatePlayerName;
		GameManager.EditPlayer1 += updatePlayerName;
		GameManager.EditPlayer2 += updatePlayerName;
		GameManager.ResetGame += sendPlayerName;
		GameManager.SwitchSides += sendPlayerName;
		GooglePlayFunctions.UpdateUserName += updateUserName;

	}

	void OnDisable()
	{	
		PlayerNameManager.OnClicked -= editTeamName;
		GameManager.EditMyRivalFeatures -= updatePlayerName;
		GameManager.EditPlayer1 -= updatePlayerName;
		GameManager.EditPlayer2 -= updatePlayerName;
		GameManager.ResetGame -= sendPlayerName;
		GameManager.SwitchSides -= sendPlayerName;
		GooglePlayFunctions.UpdateUserName -= updateUserName;
	}

	void Awake()
	{
		// A root "P2" and an object "Name" give "P2Namename", so each character's name has its own
		// key.
		saveKey = this.transform.root.name + this.name + "name";
	}

	void Update()
	{
		if (this.gameObject.activeSelf == true && keyboard != null)
		{
			if (keyboard.done == true)
			{
				// savePlayerName keeps the finished keyboard text from being stored again on every
				// later frame; editTeamName resets it for the next edit.
				if (savePlayerName == false)
				{
					if (keyboard.text.Length > maxLength)
					{
						playerName = keyboard.text.Substring(0, maxLength).ToUpper();
						PlayerPrefs.SetString(saveKey, playerName);
					}
					else if (keyboard.text.Length == 0)
					{
						if (this.transform.root.name == "MyRival")
						{
							playerName = gameManager.userName;
						}
						else
						{
							playerName = "PLAYER 2";
						}
						if (PlayerPrefs.HasKey(saveKey))
						{
							PlayerPrefs.DeleteKey(saveKey);
						}
					}
					else
					{
						playerName = keyboard.text.ToUpper();
						PlayerPrefs.SetString(saveKey, playerName);
					}
					UpdateName(playerName);
					savePlayerName = true;
				}
			}
		}
	}

	public void editTeamName()
	{
		if (this.gameObject.activeSelf == true)
		{
			// Prefills the keyboard with the stored name and re-arms Update to save once when the
			// keyboard closes.
			keyboard = TouchScreenKeyboard.Open(PlayerPrefs.GetString(saveKey), TouchScreenKeyboardType.Default);
			savePlayerName = false;
		}
	}

	void updatePlayerName()
	{
		if (this.gameObject.activeSelf == true)
		{
			saveKey = this.transform.root.name + this.name + "name";
			if (PlayerPrefs.HasKey(saveKey))
			{
				UpdateName(PlayerPrefs.GetString(saveKey));
			}
			else
			{
				if (this.transform.root.name == "MyRival")
				{
					UpdateName(gameManager.userName);
				}
				else
				{
					UpdateName("PLAYER 2");
				}
			}
		}
	}

	void sendPlayerName()
	{
		if (this.gameObject.activeSelf == true)
		{
			// The key is rebuilt from the current names before each lookup. The side comes from
			// the player field of myRival or player2: 1 routes to SendP1Name, and any other value
			// routes to SendP2Name.
			saveKey = this.transform.root.name + this.name + "name";
			if (PlayerPrefs.HasKey(saveKey))
			{
				if (this.transform.root.name == "MyRival")
				{
					if (gameManager.myRival.player == 1)
					{
						SendP1Name(PlayerPrefs.GetString(saveKey));
					}
					else
					{
						SendP2Name(PlayerPrefs.GetString(saveKey));
					}
				}
				else
				{
					if (gameManager.player2.player == 1)
					{
						SendP1Name(PlayerPrefs.GetString(saveKey));
					}
					else
					{
						SendP2Name(PlayerPrefs.GetString(saveKey));
					}
				}
			}
			else
			{
				if (this.transform.root.name == "MyRival")
				{
					if (gameManager.myRival.player == 1)
					{
						SendP1Name(gameManager.userName);
					}
					else
					{
						SendP2Name(gameManager.userName);
					}
				}
				else
				{
					if (gameManager.player2.player == 1)
					{
						SendP1Name("PLAYER 2");
					}
					else
					{
						SendP2Name("PLAYER 2");
					}
				}
			}
		}
	}

	void updateUserName(string name)
	{
		userName = name;
	}
}
