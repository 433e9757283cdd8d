using UnityEngine;

/// <summary>
/// Mirrors the ShootBasketball flags into Animator parameters each frame. For the AI in knockout it
/// also decides when a new ball is loaded.
/// </summary>
public class PlayerAnimator : MonoBehaviour 
{
	public GameManager gameManager;
	public ShootBasketball player;

	public Animator anim;

	private float nextShot; // time when the AI can shoot again in knockout mode	
	private float AIReleaseMin = 1f; // min random number for fastest release time
	private float AIReleaseMax = 1.5f; // max random number for slowest release time

	private void OnEnable()
	{
		// Each handler is removed in OnDisable with a matching delegate, so enabling and disabling
		// stay balanced.
		Clock.clockHasExpired += new Clock.ClockFunction(clockExpired);
		GameManager.ResetGame += new GameManager.GameStates(resetPlayer);
		GameManager.StartClock += new GameManager.GameStates(setNextShot);
		Basketball.P1HoopShotMade += new Basketball.BBallAction(newBall);
		Basketball.P2HoopShotMade += new Basketball.BBallAction(newBall);
		Basketball.ShotMissed += new Basketball.BBallAction(missedNewBall);
		TeamSelection.UpdateTeam += new TeamSelection.CycleTeam(resetAnim);
	}

	private void OnDisable()
	{
		Clock.clockHasExpired -= new Clock.ClockFunction(clockExpired);
		GameManager.ResetGame -= new GameManager.GameStates(resetPlayer);
		GameManager.StartClock -= new GameManager.GameStates(setNextShot);
		Basketball.P1HoopShotMade -= new Basketball.BBallAction(newBall);
		Basketball.P2HoopShotMade -= new Basketball.BBallAction(newBall);
		Basketball.ShotMissed -= new Basketball.BBallAction(missedNewBall);
		TeamSelection.UpdateTeam -= new TeamSelection.CycleTeam(resetAnim);
	}

	private void Update()
	{
		if(player.isAI && gameManager.gameMode == GameManager.GameMode.knockout) // if player_2 is AI and in knockout mode
		{
			if(Time.time > nextShot) // and the cooldown has expired
			{
				// The cooldown uses the release speed picked at the previous release, so each
				// knockout reload waits a fresh random time.
				nextShot = Time.time + player.AIReleaseSpeed; // reset cooldown, and parameters
				player.hasBall = true;
				anim.SetBool("hasBall", true);
			}
		}
		
		if(player.gatherBegan) // begin the pre-shot motion
		{
			anim.SetBool("gatherBegan", true);
		}
		else // revert back to the default dribbling pose
		{
			anim.SetBool("gatherBegan", false);
		}
		
		// This runs after the gather check, so a tap in the same frame sets gatherBegan back to
		// false.
		if(player.shotBegan) // if the shot button was tapped (the moment they jump)
		{
			anim.SetBool("gatherBegan", false);
			anim.Play("player_pullback");
		}
		
		if(player.shotReleased) // once the shot has been taken
		{
			anim.Play("player_release");
			if(player.isAI) // if we are AI
			{
				/************ KNOCKOUT ********************/
				if(gameManager.gameMode == GameManager.GameMode.knockout) // and in knockout mode
				{
					/******* SET RELEASE TIME ***************/
					if(PlayerPrefs.HasKey("knockouttime")) // if this is the second time
					{
						// Once the knockouttime key exists the AI releases faster. Later games use
						// 1 to 1.5 s, or 0.5 to 1 s when on fire. The first game uses 1.5 to 2.5
						// s, or 1 to 2 s when on fire.
						if((player.player == 1 && gameManager.scoreboard.P1OnFire) || (player.player == 2 && gameManager.scoreboard.P2OnFire)) // if we're on fire
						{
							AIReleaseMin = 0.5f; // set the min
							AIReleaseMax = 1f; // set the max
							player.AIShotAngleMin = 45f; // set the starting angle to when the power meter is highest
						}
						else // if we're not on fire
						{
							AIReleaseMin = 1f; // set the default release speed
							AIReleaseMax = 1.5f;
							player.AIShotAngleMin = 40f; // set the default angle
						}
					}
					else // for the first game
					{
						if((player.player == 1 && gameManager.scoreboard.P1OnFire) || (player.player == 2 && gameManager.scoreboard.P2OnFire)) // if we're on fire
						{
							AIReleaseMin = 1f; // set the min
							AIReleaseMax = 2f; // set the max
							player.AIShotAngleMin = 40f; // set the starting angle to when the power meter is highest
						}
						else // if we're not on fire
						{
							AIReleaseMin = 1.5f; // set the default release speed
							AIReleaseMax = 2.5f;
							player.AIShotAngleMin = 35f; // set the default angle
						}
					}
					player.hasBall = false; // release the ball
					anim.SetBool("hasBall", false);
					// Float Random.Range can return either bound. The value feeds the next
					// cooldown in Update and setNextShot.
					player.AIReleaseSpeed = Random.Range(AIReleaseMin, AIReleaseMax); // and set a random release time
				}
				else if(gameManager.gameMode == GameManager.GameMode.horse) // if we are in horse mode
				{
					player.hasBall = false; // release the ball
					anim.SetBool("hasBall", false);
				}
			}
			else // if we are player
			{
				// In knockout the human keeps hasBall after releasing. Only these modes take the
				// ball away until a make or miss reloads it.
				if(gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot)
				{
					player.hasBall = false; // regenerate another ball, and move the location
					anim.SetBool("hasBall", false);
				}
			}
		}

		// This is checked every frame, so while the cards are open hasBall is held false whatever
		// the branches above set.
		if(gameManager.editPlayer) // if the cards are open
		{
			anim.SetBool("editPlayer", true);
			anim.SetBool("hasBall", false); // reset any ball loaded
		}
		else // close the cards
		{
			anim.SetBool("editPlayer", false);
			// Before the clock starts the ball is forced back every frame, except while the replay
			// indicator or the pause screen is showing.
			if(!gameManager.gameStart && !gameManager.replayIndicator.activeSelf && !gameManager.menu.pauseScreen.activeSelf) // when the clock hasn't been started (false)
			{
				anim.SetBool("hasBall", true);
			}
		}
	}

	/// <summary>
	/// Resets the state after the timer expires.
	/// </summary>
	public void clockExpired()
	{
		// Clears every in-shot flag and zeroes the power, so the next attempt starts loaded and
		// idle.
		anim.SetTrigger("clockExpired");
		anim.SetBool("gatherBegan", false);
		anim.SetBool("hasBall", true);
		player.gatherBegan = false;
		player.shotBegan = false;
		player.apexReached = false;
		player.hasBall = true;
		player.shotPowerPercentage = 0;
	}

	/// <summary>
	/// Resets the player.
	/// </summary>
	public void resetPlayer()
	{
		// Layer -1 and time 0 restart the dribble from its first frame, even if it is already
		// playing.
		anim.Play("player_idle_dribble",-1,0);
		anim.SetBool("hasBall", true); // reset any ball loaded
		player.shotBegan = false;
		player.apexReached = false;
		player.hasBall = true;
		player.shotPowerPercentage = 0; // reset the power
		// These ranges match the non-fire values set at release, so the first AI shot after a
		// reset uses the same speed.
		if(PlayerPrefs.HasKey("knockouttime")) // if on the second game
		{
			AIReleaseMin = 1f; // reset the shot bar speed to default
			AIReleaseMax = 1.5f;
			player.AIShotAngleMin = 40f;
		}
		else // on the first game
		{
			AIReleaseMin = 1.5f; // reset the shot bar speed to longer
			AIReleaseMax = 2.5f;
			player.AIShotAngleMin = 35f;
		}
	}

	/// <summary>
	/// Sets when the AI can shoot next.
	/// </summary>
	private void setNextShot()
	{
		if(player.isAI && gameManager.gameMode == GameManager.GameMode.knockout) // and the game mode is knockout
		{
			// Called when the clock starts, so the AI does not shoot at once from a stale
			// nextShot.
			nextShot = Time.time + player.AIReleaseSpeed; // reset cooldown
		}
	}

	/// <summary>
	/// Loads a new ball
	/// </summary>
	/// <param name="number">Number, the new streak value.</param>
	private void newBall(int number)
	{
		// Knockout is excluded because its reloads come from the timer in Update.
		if(gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot) // streak, horse and trickshot modes
		{
			player.hasBall = true; // reload the ball, change the location
			anim.SetBool("hasBall", true);
		}
	}

	/// <summary>
	/// Loads a new ball after a missed shot
	/// </summary>
	/// <param name="number">Number, the new miss value.</param>
	private void missedNewBall(int number)
	{
		// Knockout gets no reload on a miss. In trickshot the move button is shown again so the
		// shooter can be repositioned.
		if(gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse) // streak and horse modes only
		{
			player.hasBall = true; // reload the ball
			anim.SetBool("hasBall", true);
		}
		else if(gameManager.gameMode == GameManager.GameMode.trickshot) // if in trickshot mode
		{
			player.hasBall = true; // reload the ball
			anim.SetBool("hasBall", true);
			gameManager.moveButton.SetActive(true); // show the move button
		}
	}

	/// <summary>
	/// Resets the animator after a team change.
	/// </summary>
	private void resetAnim()
	{
		// Only the object whose root is named P2 is restarted on a team change.
		if(transform.root.name == "P2")
		{
			anim.Play("player_idle_dribble",-1,0);
		}
	}	
}
