/*
 * Rotates an aiming arrow to follow a human player's drag while that player's shot is in progress,
 * using the shooter's touchPoint and shotDirection, and in practice mode prints the live angle and
 * meter percentage in the commentary text.
 */
using UnityEngine;

public class ShotAngleArrow : MonoBehaviour {

	public GameManager 	gameManager;
	public ShootBasketball player;

	private Vector3 		touchVector;
	private Vector3 		shotAngle;
	private float			touchDistance;
	private float			shotAnglePercentage;

	/// <summary>
	/// Touches go through the same half-screen rule as ShootBasketball in knockout, so the arrow
	/// follows only a finger that shooter would read.
	/// </summary>
	void Update () {
		if(Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if(!player.isAI) {
					if(player.shotBegan && player.shotDirection == -1) {
						if(gameManager.gameMode == GameManager.GameMode.knockout && touch.position.x > Screen.width/2 || gameManager.gameMode != GameManager.GameMode.knockout) {
							touchVector = player.touchPoint - touch.position;
							touchDistance = touchVector.magnitude;
							// A finger on the start point gives no angle: the arrow keeps the last one.
							if(touchDistance == 0) {
								continue;
							}
							shotAngle = touchVector/touchDistance;
							// Multiplying by -1 mirrors the angle for a left-facing shooter, as
							// ShootBasketball does with shotDirection.
							shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x) * -1;
							// Clamped like the shot: on the shooting side and above gives 0,
							// shooting side only gives 90, above only gives 0. The z rotation is
							// -(90 - angle), so 90 degrees leaves it at 0, 45 gives -45 and 0
							// gives -90.
							if(touch.position.x < player.touchPoint.x && touch.position.y > player.touchPoint.y) {
								shotAnglePercentage = 0;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else if(touch.position.x < player.touchPoint.x) {
								shotAnglePercentage = 90;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else if (touch.position.y > player.touchPoint.y) {
								shotAnglePercentage = 0;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else {
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							}

							// Practice mode shows the angle to one decimal and the meter
							// percentage read from the shooter.
							if(gameManager.gameMode == GameManager.GameMode.practice) {
								gameManager.commentaryText.text = "ANGLE: " + shotAnglePercentage.ToString("F1") + "\'";
								gameManager.commentaryText.text += "\nPOWER: " + player.shotPowerPercentage.ToString("F1") + "%";
							}
						}
					} else if(player.shotBegan && player.shotDirection == 1) {
						if(gameManager.gameMode == GameManager.GameMode.knockout && touch.position.x < Screen.width/2 || gameManager.gameMode != GameManager.GameMode.knockout) {
							touchVector = player.touchPoint - touch.position;
							touchDistance = touchVector.magnitude;
							// A finger on the start point gives no angle: the arrow keeps the last one.
							if(touchDistance == 0) {
								continue;
							}
							shotAngle = touchVector/touchDistance;
							shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x);
							// The clamps mirrored for a right-facing shooter, with the angle left
							// unnegated.
							if(touch.position.x > player.touchPoint.x && touch.position.y > player.touchPoint.y) {
								shotAnglePercentage = 0;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else if(touch.position.x > player.touchPoint.x) {
								shotAnglePercentage = 90;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else if (touch.position.y > player.touchPoint.y) {
								shotAnglePercentage = 0;
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							} else {
								transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, (90 - shotAnglePercentage) * -1);
							}

							if(gameManager.gameMode == GameManager.GameMode.practice) {
								gameManager.commentaryText.text = "ANGLE: " + shotAnglePercentage.ToString("F1") + "\'";
								gameManager.commentaryText.text += "\nPOWER: " + player.shotPowerPercentage.ToString("F1") + "%";
							}
						}
					}
				}
			}
		}
	}
}
