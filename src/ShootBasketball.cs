/*
 * Turns touch drags, or an AI routine, into launches of pooled basketballs for one shooter facing
 * either side. Update follows each touch through gather, shot and release stages and hands the
 * release to shootBasketball for timing mode or shootBasketballAlt for free aim; shootBasketballAI
 * builds shots without touch, and replayShot reuses the last one. The builders fill the shared
 * shotAngle, shotPower, shotDistance and shotReleaseHeight fields that instantiateBasketball reads
 * to launch the next idle ball from the list loadBalls fetches on StartGame. Stamina, shot type
 * and control mode are reset through GameManager and Basketball events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShootBasketball : MonoBehaviour {

	public GameManager 	gameManager;
	public AudioManager audioManager;

	[HideInInspector]
	public bool 		gatherBegan;
	[HideInInspector]
	public bool 		shotBegan;
	[HideInInspector]
	public bool 		shotReleased;
	[HideInInspector]
	public bool 		apexReached;
	[HideInInspector]
	public float 		shotPowerPercentage;
	[HideInInspector]
	public float 		touchDistance;

	public Rigidbody2D 	powerBox;

	[HideInInspector]
	public Vector2 		touchPoint = Vector2.zero;
	[HideInInspector]
	public Vector2 		touchPosition = Vector2.zero;
	[HideInInspector]
	public Vector2 		releasePoint = Vector2.zero;
	[HideInInspector]
	public Vector3 		touchVector = Vector3.zero;
	[HideInInspector]
	public Vector3 		shotAngle = Vector3.zero;

	/// <summary>
	/// Pool of ball objects, assigned only by loadBalls, so it stays unset until StartGame has
	/// fired.
	/// </summary>
	private List<GameObject> 	basketballs;

	[HideInInspector]
	public bool 				hasBall = true;
	[HideInInspector]
	public bool 				isGrounded = true;

	/// <summary>
	/// Full stamina; the bars scale their x by shotStamina/ballAmount, so 7 shots left draws a full
	/// bar and 3 draws about 0.43.
	/// </summary>
	private float 				ballAmount = 7;
	/// <summary>
	/// Base force before the angle, meter and distance adjustments in shootBasketball; a 45 degree
	/// shot starts from exactly this value.
	/// </summary>
	private float 				shootingPower = 535f;
	private float 				shotPower;
	private float 				shotAnglePercentage;
	/// <summary>
	/// Meter percentage the AI adds per frame; from 0 it passes 99 after 25 frames (96 plus 4 gives
	/// 100).
	/// </summary>
	private float 				shotSpeed = 4f;
	private float 				shotReleaseHeight = 2.5f;
	private float 				shotDistance;
	private float 				descendSpeed = 5f;
	private float 				shotStamina;
	/// <summary>
	/// Power multiplier applied in horse and trickshot; set to 0.1 for a straight-up drag and reset
	/// to 1 after each shootBasketball or shootBasketballAlt launch.
	/// </summary>
	private float 				killShot = 1f;

	[HideInInspector]
	public float 				releaseSpeed = 0.1f;

	public Image 				powerMeterColor;
	public int 					player;
	public int 					shotDirection;
	public bool 				freeAim = true;
	public bool 				isAI;
	[HideInInspector]
	public bool 				replayingShot;
	[HideInInspector]
	public bool 				hideBallPath;

	[HideInInspector]
	public float 				AIReleaseSpeed = 1f;
	[HideInInspector]
	public float 				AIShotAngle;
	[HideInInspector]
	public float 				AIShotAngleMin = 40;
	[HideInInspector]
	public float 				AIShotAngleMax = 55;

	public Text 				practiceShotType;
	public Text 				powerText;

	public Transform			powerTrans;

	public GameObject			P1ShotStamina;
	public GameObject 			P2ShotStamina;
	public GameObject 			shotAngleArrow;
	public GameObject 			shotPowerMeter;

	[HideInInspector]
	public GameObject			BasketballsInstance;

	/// <summary>
	/// Subscribes to static events, then applies the reset and full stamina at once so the shooter
	/// has valid state before the first ResetGame or StartGame fires.
	/// </summary>
	void OnEnable () {
		GameManager.ResetGame += resetControl;
		Basketball.IncreaseStamina += increaseStamina;
		GameManager.StartGame += resetStamina;
		GameManager.StartGame += loadBalls;

		resetControl();
		resetStamina();
	}

	/// <summary>
	/// Static events would otherwise keep calling this component while it is disabled or after it
	/// is destroyed.
	/// </summary>
	void OnDisable () {
		GameManager.ResetGame -= resetControl;
		Basketball.IncreaseStamina -= increaseStamina;
		GameManager.StartGame -= resetStamina;
		GameManager.StartGame -= loadBalls;
	}

	void Update (){
		// shotReleased is a one-frame pulse: cleared every frame and true only in the frame a shot
		// fires or a replay starts.
		shotReleased = false;

		// Replay Shot
		if (replayingShot) {
			// A replayingShot flag set by shootBasketballAI or replayShot becomes a release pulse
			// here on the next frame, with the ball path hidden.
			shotReleased = true;
			hideBallPath = true;
			replayingShot = false;
		}

		// Human input stops once stamina reaches zero; AI shooters never take this branch.
		if(Input.touchCount > 0 && gameManager.gameStart && shotStamina != 0 && !isAI) {
			foreach (Touch touch in Input.touches) {
				// Left-facing shooter: in knockout it answers only touches on the right half of
				// the screen, the right-facing branch below takes the left half; in other modes
				// any touch counts.
				if(shotDirection == -1) {
					if(gameManager.gameMode == GameManager.GameMode.knockout && touch.position.x > Screen.width/2 || gameManager.gameMode != GameManager.GameMode.knockout) {
						// A touch starts a gather only while holding the ball, above the bottom
						// eighth of the screen, and in timing mode only while grounded.
						if(touch.phase == TouchPhase.Began && hasBall) {
							if(touch.position.y > Screen.height/8) {
								if(freeAim || (!freeAim && isGrounded)) {
									touchPoint = touch.position;
									gatherBegan = true;
								}
							}
						}

						// Lifting the finger before it moves cancels the gather without a shot.
						if(touch.phase == TouchPhase.Ended)
							gatherBegan = false;

						// The first frame the finger has left touchPoint turns the gather into a
						// shot and resets the meter; horse and trickshot also hide their buttons
						// and clear the commentary.
						if(touchPoint != touch.position && gatherBegan) {
							gatherBegan = false;
							shotBegan = true;
							shotPowerPercentage = 0;
							powerMeterColor.color = Color.green;
							if(gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) {
								gameManager.moveButton.SetActive(false);
								gameManager.shotTypeButton.SetActive(false);
								gameManager.replayShotButton.SetActive(false);
								gameManager.commentaryText.text = string.Empty;
							}
						}

						if(shotBegan) {
							// Timing mode reads power from the powerBox height: y 0.131 gives 0
							// percent, y 0.997 gives 100, y 0.564 about 50.
							if(!freeAim)
								shotPowerPercentage = ((powerBox.position.y - 0.131f)/0.866f) * 100;

							// After the shot is built the flags reset so the next touch starts a
							// fresh gather; proving or retrying a horse shot also halves game
							// speed.
							if(touch.phase == TouchPhase.Ended) {
								releasePoint = touch.position;
								shotReleased = true;
								if(!freeAim)
									shootBasketball();
								else
									shootBasketballAlt();
								shotBegan = false;
								apexReached = false;
								if(gameManager.gameMode == GameManager.GameMode.horse) {
									if(gameManager.scoreboard.provingShot || gameManager.scoreboard.retryingShot) {
										Time.timeScale = 0.5f;
									}
								}
							}

							// Free aim keeps the latest finger position, which shootBasketballAlt
							// uses for the drag vector instead of releasePoint.
							if(freeAim && shotBegan)	{
								touchPosition = touch.position;
							}
						}
					}
				} else if(shotDirection == 1) {
					// Same stages as the left-facing branch, limited to the left half of the
					// screen in knockout.
					if(gameManager.gameMode == GameManager.GameMode.knockout && touch.position.x < Screen.width/2 || gameManager.gameMode != GameManager.GameMode.knockout) {
						if(touch.phase == TouchPhase.Began && hasBall) {
							if(touch.position.y > Screen.height/8) {
								if(freeAim || (!freeAim && isGrounded)) {
									touchPoint = touch.position;
									gatherBegan = true;
								}
							}
						}

						if(touch.phase == TouchPhase.Ended)
							gatherBegan = false;

						if(touchPoint != touch.position && gatherBegan) {
							gatherBegan = false;
							shotBegan = true;
							shotPowerPercentage = 0;
							powerMeterColor.color = Color.green;
							if(gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) {
								gameManager.moveButton.SetActive(false);
								gameManager.shotTypeButton.SetActive(false);
								gameManager.replayShotButton.SetActive(false);
								gameManager.commentaryText.text = string.Empty;
							}
						}

						if(shotBegan) {
							if(!freeAim)
								shotPowerPercentage = ((powerBox.position.y - 0.131f)/0.866f) * 100;

							if(touch.phase == TouchPhase.Ended) {
								releasePoint = touch.position;
								shotReleased = true;
								if(!freeAim)
									shootBasketball();
								else
									shootBasketballAlt();
								shotBegan = false;
								apexReached = false;
								if(gameManager.gameMode == GameManager.GameMode.horse) {
									if(gameManager.scoreboard.provingShot || gameManager.scoreboard.retryingShot) {
										Time.timeScale = 0.5f;
									}
								}
							}

							if(freeAim && shotBegan)	{
								touchPosition = touch.position;
							}
						}
					}
				}
			}
		} else if (gameManager.gameStart && isAI && gameManager.gameMode == GameManager.GameMode.knockout) {
			if(hasBall && !shotBegan) {
				gatherBegan = true;
				shotPowerPercentage = 0;
			}

			if(hasBall && shotPowerPercentage < 99) {
				gatherBegan = false;
				shotBegan = true;
				shotPowerPercentage += shotSpeed;
			} else if(hasBall && shotPowerPercentage >= 99) {
				shotReleased = true;
				shootBasketball();
				shotBegan = false;
			}
		}
	}

	/// <summary>
	/// Timing-mode shot: direction comes from the drag between touchPoint and releasePoint, or a
	/// random angle for the AI, and strength from base power adjusted by angle, meter percentage
	/// and the shooter's x position.
	/// </summary>
	void shootBasketball() {
		touchVector = touchPoint - releasePoint;
		touchDistance = touchVector.magnitude;
		// Unit direction; for a left-facing shooter a drag to the right and down points it up and
		// to the left.
		shotAngle = touchVector/touchDistance;
		// Multiplying by shotDirection makes a drag back and down read as a positive angle for either
		// side.
		shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x) * shotDirection;

		if(isAI) {
			if(gameManager.gameMode == GameManager.GameMode.knockout) {
				if(shotDirection == -1) {
					// Knockout AI ignores the drag and picks 40 to 55 degrees, mirrored in x for a
					// left-facing shooter; the z of 1 is dropped when the force is passed to
					// Rigidbody2D.AddForce as a Vector2.
					AIShotAngle = Random.Range(AIShotAngleMin, AIShotAngleMax);
					shotAngle = new Vector3(-Mathf.Cos(AIShotAngle * Mathf.Deg2Rad), Mathf.Sin(AIShotAngle * Mathf.Deg2Rad), 1);
				} else if (shotDirection == 1) {
					AIShotAngle = Random.Range(AIShotAngleMin, AIShotAngleMax);
					shotAngle = new Vector3(Mathf.Cos(AIShotAngle * Mathf.Deg2Rad), Mathf.Sin(AIShotAngle * Mathf.Deg2Rad), 1);
				}
			}
			shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x) * shotDirection;
		} else {
			if(shotDirection == -1) {
				// Drags the wrong way are clamped: release on the shooting side of the start and
				// above it gives a zero vector and no force, shooting side only fires straight up
				// at a tenth of the power in horse and trickshot, above only fires flat.
				if(releasePoint.x < touchPoint.x && releasePoint.y > touchPoint.y) {
					shotAngle = new Vector3(0f, 0f, 0f);
					shotAnglePercentage = 0f;
				} else if (releasePoint.x < touchPoint.x) {
					shotAngle = new Vector3(0f, 1f, 0f);
					shotAnglePercentage = 90f;
					killShot = 0.1f;
				} else if (releasePoint.y > touchPoint.y) {
					shotAngle = new Vector3(shotDirection, 0f, 0f);
					shotAnglePercentage = 1f;
				}
			} else if(shotDirection == 1){
				// The same clamps mirrored for a right-facing shooter.
				if(releasePoint.x > touchPoint.x && releasePoint.y > touchPoint.y) {
					shotAngle = new Vector3(0f, 0f, 0f);
					shotAnglePercentage = 0f;
				} else if (releasePoint.x > touchPoint.x) {
					shotAngle = new Vector3(0f, 1f, 0f);
					shotAnglePercentage = 90f;
					killShot = 0.1f;
				} else if (releasePoint.y > touchPoint.y) {
					shotAngle = new Vector3(shotDirection, 0f, 0f);
					shotAnglePercentage = 1f;
				}
			}
		}
		shotReleaseHeight = 2.5f;
		shotDistance = transform.position.x;

		shotPower = shootingPower;
		// (angle - 45)/10 * 10 reduces to angle - 45, so 60 degrees gives 550 and 30 gives 520.
		shotPower = shootingPower + ((shotAnglePercentage - 45)/10 * 10);

		// From 90 percent the multiplier runs from 0.99 up to 1.0 at 100 percent; below 90 it
		// falls linearly, so 45 percent gives 0.495. The meter turns green from 95, yellow above
		// 85, red otherwise.
		if(shotPowerPercentage >= 90) {
			shotPower = shotPower * (((shotPowerPercentage - 90)/1000) + 0.99f);
			if(shotPowerPercentage >= 95)
				powerMeterColor.color = Color.green;
			else
				powerMeterColor.color = Color.yellow;
		} else {
			shotPower = shotPower * (shotPowerPercentage/90 * 0.99f);
			if(shotPowerPercentage > 85)
				powerMeterColor.color = Color.yellow;
			else
				powerMeterColor.color = Color.red;
		}

		// A left-facing shooter at x 3.25, or a right-facing one at -3.25, loses nothing; x 0
		// loses 125 and the opposite edge loses the full 250.
		if(shotDirection == -1) {
			shotPower = shotPower - (1f - ((shotDistance + 3.25f)/ 6.5f)) * 250;
		} else if(shotDirection == 1){
			shotPower = shotPower - (1f - ((Mathf.Abs(shotDistance - 3.25f))/ 6.5f)) * 250;
		}

		if(gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) {
			shotPower = shotPower * killShot;
		}
		// Fires the ball and spends one stamina, then clears killShot so the penalty covers only
		// this shot.
		instantiateBasketball(basketballs, false);
		decreaseStamina();
		killShot = 1f;
	}

	/// <summary>
	/// Free-aim shot: the drag from touchPoint to the last tracked touchPosition gives the
	/// direction, and its length in pixels times 3 gives the power, so a 180 pixel drag gives 540.
	/// </summary>
	void shootBasketballAlt() {
		touchVector = touchPoint - touchPosition;
		touchDistance = touchVector.magnitude;
		shotAngle = touchVector/touchDistance;
		shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x) * shotDirection;

		// Only the zero and straight-up clamps apply here, and they test releasePoint while the
		// vector uses touchPosition.
		if(shotDirection == -1) {
			if(releasePoint.x < touchPoint.x && releasePoint.y > touchPoint.y) {
				shotAngle = new Vector3(0f, 0f, 0f);
				shotAnglePercentage = 0f;
			} else if (releasePoint.x < touchPoint.x) {
				shotAngle = new Vector3(0f, 1f, 0f);
				shotAnglePercentage = 90f;
				killShot = 0.1f;
			}
		} else if(shotDirection == 1) {
			if(releasePoint.x > touchPoint.x && releasePoint.y > touchPoint.y) {
				shotAngle = new Vector3(0f, 0f, 0f);
				shotAnglePercentage = 0f;
			} else if (releasePoint.x > touchPoint.x) {
				shotAngle = new Vector3(0f, 1f, 0f);
				shotAnglePercentage = 90f;
				killShot = 0.1f;
			}
		}
		shotReleaseHeight = 2.5f;
		shotDistance = transform.position.x;

		shotPower = touchDistance * 3f;

		if(gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) {
			shotPower = shotPower * killShot;
		}

		instantiateBasketball(basketballs, false);
		decreaseStamina();
		killShot = 1f;
	}

	/// <summary>
	/// Horse AI shot: a matching shot copies the other shooter's last angle and power (MyRival
	/// copies player2, any other copies myRival); otherwise the preset horseShots[shotNumber] is
	/// used. Power gets jitter of -10 to 10 when the tested on-fire flag is set, -20 to 20
	/// otherwise, since the integer Random.Range excludes its maximum.
	/// </summary>
	public void shootBasketballAI(bool matchingShot, int shotNumber) {
		gameManager.commentaryText.text = string.Empty;
		shotReleaseHeight = 2.5f;
		shotDistance = transform.position.x;

		if(matchingShot) {
			if (name == "MyRival") {
				if((gameManager.myRival.player == 1 && gameManager.scoreboard.P1OnFire) || (gameManager.myRival.player == 2 && gameManager.scoreboard.P2OnFire)) {
					// A proving shot keeps this shooter's own angle and last power and only adds
					// jitter.
					if(gameManager.scoreboard.provingShot) {
						shotPower = shotPower + Random.Range(-10, 11);
					} else {
						shotAngle = gameManager.player2.shotAngle;
						shotPower = gameManager.player2.shotPower + Random.Range(-10, 11);
					}
				} else {
					if(gameManager.scoreboard.provingShot) {
						shotPower = shotPower + Random.Range(-20, 21);
					} else {
						shotAngle = gameManager.player2.shotAngle;
						shotPower = gameManager.player2.shotPower + Random.Range(-20, 21);
					}
				}
			} else {
				if((gameManager.player2.player == 1 && gameManager.scoreboard.P1OnFire) || (gameManager.player2.player == 2 && gameManager.scoreboard.P2OnFire)) {
					if(gameManager.scoreboard.provingShot) {
						shotPower = shotPower + Random.Range(-10, 11);
					} else {
						shotAngle = gameManager.myRival.shotAngle;
						shotPower = gameManager.myRival.shotPower + Random.Range(-10, 11);
					}
				} else {
					if(gameManager.scoreboard.provingShot) {
						shotPower = shotPower + Random.Range(-20, 21);
					} else {
						shotAngle = gameManager.myRival.shotAngle;
						shotPower = gameManager.myRival.shotPower + Random.Range(-20, 21);
					}
				}
			}
			shotAnglePercentage = Mathf.Rad2Deg * Mathf.Atan(shotAngle.y/shotAngle.x) * shotDirection;
		} else {
			if(shotDirection == -1) {
				// Preset angle in degrees, mirrored in x for a left-facing shooter as in the
				// knockout AI.
				shotAngle = new Vector3(-Mathf.Cos(gameManager.horseShots.horseShots[shotNumber].shotAngle * Mathf.Deg2Rad), Mathf.Sin(gameManager.horseShots.horseShots[shotNumber].shotAngle * Mathf.Deg2Rad), 1);
			} else if (shotDirection == 1) {
				shotAngle = new Vector3(Mathf.Cos(gameManager.horseShots.horseShots[shotNumber].shotAngle * Mathf.Deg2Rad), Mathf.Sin(gameManager.horseShots.horseShots[shotNumber].shotAngle * Mathf.Deg2Rad), 1);
			}
			if (name == "MyRival") {
				if((gameManager.myRival.player == 1 && gameManager.scoreboard.P1OnFire) || (gameManager.myRival.player == 2 && gameManager.scoreboard.P2OnFire)) {
					shotPower = gameManager.horseShots.horseShots[shotNumber].shotPower + Random.Range(-10, 11);
				} else {
					shotPower = gameManager.horseShots.horseShots[shotNumber].shotPower + Random.Range(-20, 21);
				}
			} else {
				if((gameManager.player2.player == 1 && gameManager.scoreboard.P1OnFire) || (gameManager.player2.player == 2 && gameManager.scoreboard.P2OnFire)) {
					shotPower = gameManager.horseShots.horseShots[shotNumber].shotPower + Random.Range(-10, 11);
				} else {
					shotPower = gameManager.horseShots.horseShots[shotNumber].shotPower + Random.Range(-20, 21);
				}
			}
		}
		// Makes the next Update pulse shotReleased and hide the ball path, as a replay does.
		replayingShot = true;
		instantiateBasketball(basketballs, false);
		decreaseStamina();
	}

	/// <summary>
	/// Relaunches the last angle and power on an idle ball marked as a replay; stamina and the
	/// stored shot details stay as they are, and an inactive shooter does nothing.
	/// </summary>
	public void replayShot () {
		if(gameObject.activeSelf) {
			replayingShot = true;
			instantiateBasketball(basketballs, true);
		}
	}

	/// <summary>
	/// Activates the first inactive ball at (shotDistance, shotReleaseHeight), pushes it with
	/// shotAngle times shotPower and a spin of 2.5 toward the shot direction, then copies the shot
	/// details onto it. At most one ball per call, none if every ball is active, while callers
	/// still spend stamina.
	/// </summary>
	void instantiateBasketball(List<GameObject> ballType, bool replayOn) {

		for(int i = 0; i < ballType.Count; i++) {
			if(!ballType[i].activeInHierarchy) {
				ballType[i].transform.position = new Vector3(shotDistance, shotReleaseHeight, 0);
				ballType[i].transform.rotation = Quaternion.Euler(0, 0, 0);
				ballType[i].SetActive(true);
				ballType[i].GetComponent<Rigidbody2D>().AddForce(shotAngle * (shotPower));
				ballType[i].GetComponent<Rigidbody2D>().AddTorque(2.5f * shotDirection);
				Basketball basketball = ballType[i].GetComponent<Basketball>();

				basketball.player = player;

				if(gameManager.gameMode == GameManager.GameMode.practice || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot)
					basketball.bounceAllowed = true;

				if (name == "P2" )
					basketball.isP2 = true;

				if(!replayOn) {
					basketball.shotAngle = shotAnglePercentage;
					basketball.shotPower = shotAngle * shotPower;
					basketball.shotDirection = shotDirection;

					// Both starting spots give 7.35: 3.25 + 4.1 for left-facing, |-3.25 - 4.1| for
					// right-facing.
					if(shotDirection == -1)
						basketball.shotDistance = shotDistance + 4.1f;
					else if (shotDirection == 1)
						basketball.shotDistance = Mathf.Abs(shotDistance - 4.1f);
				} else {
					basketball.replayBall = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Both branches read the same list from BasketballsInstance.
	/// </summary>
	void loadBalls() {
		if(gameObject.name == "MyRival")
			basketballs = BasketballsInstance.GetComponent<Basketballs>().basketballs;
		else
			basketballs = BasketballsInstance.GetComponent<Basketballs>().basketballs;
	}

	/// <summary>
	/// Practice mode stores the choice: key freeAimOff is set to 1 for timing and deleted for free
	/// aim.
	/// </summary>
	public void toggleShotType() {
		audioManager.buttonClickSFX.Play();
		if(freeAim == false) {
			freeAim = true;
			if(gameManager.gameMode == GameManager.GameMode.practice) {
				practiceShotType.text = "SHOT TYPE: FREE AIM";
				PlayerPrefs.DeleteKey("freeAimOff");
			}
		} else {
			freeAim = false;
			if(gameManager.gameMode == GameManager.GameMode.practice) {
				practiceShotType.text = "SHOT TYPE: TIMING";
				PlayerPrefs.SetInt("freeAimOff", 1);
			}
		}
	}

	/// <summary>
	/// Shows the power meter and angle arrow for timing mode and hides them for free aim.
	/// </summary>
	public void toggleShotTypeButton() {
		audioManager.buttonClickSFX.Play();
		if(freeAim == false) {
			freeAim = true;
			if(gameObject.name == "MyRival") {
				shotPowerMeter.SetActive(false);
				shotAngleArrow.SetActive(false);
			} else {
				shotPowerMeter.SetActive(false);
				shotAngleArrow.SetActive(false);
			}
		} else {
			freeAim = false;
			if(gameObject.name == "MyRival") {
				shotPowerMeter.SetActive(true);
				shotAngleArrow.SetActive(true);
			} else {
				shotPowerMeter.SetActive(true);
				shotAngleArrow.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Outside knockout and horse, MyRival is put under touch control; streak, horse and trickshot
	/// force free aim, timed and knockout force timing, and other modes keep the current type.
	/// </summary>
	void resetControl () {
		if (gameManager.gameMode != GameManager.GameMode.knockout && gameManager.gameMode != GameManager.GameMode.horse) {
			if (gameObject.name == "MyRival") {
				isAI = false;
			}
		}
		if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) {
			freeAim = true;
		} else if (gameManager.gameMode == GameManager.GameMode.timed || gameManager.gameMode == GameManager.GameMode.knockout) {
			freeAim = false;
		}
		powerText.text = string.Empty;
	}

	/// <summary>
	/// Raised by Basketball with a player number; only the matching shooter gains a shot, and horse
	/// leaves stamina unchanged.
	/// </summary>
	void increaseStamina (int playerNum) {
		if (gameManager.gameMode != GameManager.GameMode.horse)
			if (player == playerNum) {
				if(player == 1) {
					shotStamina++;
					P1ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
				} else if(player == 2) {
					shotStamina++;
					P2ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
				}
			}
	}

	/// <summary>
	/// Called once per launch by the three shot builders but not by replayShot; horse leaves
	/// stamina unchanged.
	/// </summary>
	void decreaseStamina () {
		if (gameManager.gameMode != GameManager.GameMode.horse) {
			if(player == 1) {
				shotStamina--;
				P1ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
			} else if(player == 2) {
				shotStamina--;
				P2ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
			}
		}
	}

	/// <summary>
	/// Refills to ballAmount and redraws both bars, whichever player this shooter is.
	/// </summary>
	void resetStamina () {
		shotStamina = ballAmount;
		P1ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
		P2ShotStamina.transform.localScale = new Vector3 ((shotStamina/ballAmount), 1, 1);
	}

	/// <summary>
	/// Places the shooter at local x 3.25 facing left by flipping its x scale; alignText then sets
	/// the power text to match.
	/// </summary>
	public void shotDirectionLeft() {
		shotDirection = -1;
		transform.localPosition = new Vector3(3.25f, 0, 0);
		transform.localScale = new Vector3(-1, 1, 1);
		alignText();
	}

	public void shotDirectionRight() {
		shotDirection = 1;
		transform.localPosition = new Vector3(-3.25f, 0, 0);
		transform.localScale = new Vector3(1, 1, 1);
		alignText();
	}

	/// <summary>
	/// A left-facing shooter gets a negative x scale on powerTrans, matching the -1 x scale
	/// shotDirectionLeft gives the shooter.
	/// </summary>
	public void alignText() {
		if(shotDirection == -1) {
			powerTrans.localPosition = new Vector3(14, -2.5f, 0);
			powerTrans.localScale = new Vector3(-0.1f, 0.1f, 0.1f);
		} else {
			powerTrans.localPosition = new Vector3(10 ,-2.5f, 0);
			powerTrans.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		}
	}
}
