/*
 * Shows the matching end-of-game stats panel whenever Menu raises GameOver. Streak, timed and
 * trick-shot games show myRivalStats plus the rank button for that mode, while knockout and horse
 * games show twoPlayerStats; expandedStats is hidden in both cases.
 */
using UnityEngine;

public class GameOverStats : MonoBehaviour {

	/* Variables from inspector */
	public GameManager gameManager;
	public GameObject myRivalStats;
	public GameObject expandedStats;
	public GameObject twoPlayerStats;
	public GameObject streakRankButton;
	public GameObject timedRankButton;
	public GameObject trickShotRankButton;

	/// <summary>
	/// Menu.GameOver is a static event, so removing the handler in OnDisable keeps it from calling
	/// back into this component while it is disabled.
	/// </summary>
	private void OnEnable() {
		Menu.GameOver += displayStats;
	}
	
	private void OnDisable() {
		Menu.GameOver -= displayStats;
	}

	private void displayStats() {
		if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.timed || gameManager.gameMode == GameManager.GameMode.trickshot) {
			myRivalStats.SetActive(true);
			expandedStats.SetActive(false);
			twoPlayerStats.SetActive(false);

			// Each branch hides the other two rank buttons, so a button left active by an earlier
			// game is turned off.
			if (gameManager.gameMode == GameManager.GameMode.streak) {
				streakRankButton.SetActive(true);
				timedRankButton.SetActive(false);
				trickShotRankButton.SetActive(false);
			}
			else if (gameManager.gameMode == GameManager.GameMode.timed) {
				timedRankButton.SetActive(true);
				streakRankButton.SetActive(false);
				trickShotRankButton.SetActive(false);
			}
			else if (gameManager.gameMode == GameManager.GameMode.trickshot) {
				trickShotRankButton.SetActive(true);
				streakRankButton.SetActive(false);
				timedRankButton.SetActive(false);
			}
		}
		else if (gameManager.gameMode == GameManager.GameMode.knockout || gameManager.gameMode == GameManager.GameMode.horse) {
			twoPlayerStats.SetActive(true);
			expandedStats.SetActive(false);
			myRivalStats.SetActive(false);
		}
	}
}
