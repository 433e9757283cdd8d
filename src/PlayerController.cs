using UnityEngine;

/// <summary>
/// Drags the shooter left and right with a virtual move button. Tapping the button without dragging
/// flips the shot direction.
/// </summary>
public class PlayerController : MonoBehaviour 
{
	public GameManager gameManager; // GM
	public ShootBasketball player;
	
	private float moveSpeed = 0.05f; // speed of the player's movements left and right
	private float randomPosition;

	public Transform moveButton;
	public GameObject moveArrowLeft;
	public GameObject moveArrowRight;

	private bool isMovePressed; // true if the move button is pressed
	private bool moveTapped; // true if the move button is tapped

	private Vector2 defaultPosition;
	private Vector2 touchPoint = Vector2.zero;

	private void OnEnable()
	{
		GameManager.EndGame += new GameManager.GameStates(resetPosition);
		Basketball.P1HoopShotMade += new Basketball.BBallAction(changePosition);
		Basketball.P2HoopShotMade += new Basketball.BBallAction(changePosition);
	}

	private void OnDisable()
	{
		GameManager.EndGame -= new GameManager.GameStates(resetPosition);
		Basketball.P1HoopShotMade -= new Basketball.BBallAction(changePosition);
		Basketball.P2HoopShotMade -= new Basketball.BBallAction(changePosition);
	}

	private void Start()
	{
		defaultPosition = moveButton.localPosition;
	}

	private void Update() 
	{
		// Movement is accepted only while the game runs and the shooter holds the ball before any
		// gather or shot.
		if(Input.touchCount > 0 && gameManager.gameStart && !player.gatherBegan && !player.shotBegan && player.hasBall) // only when playable
		{
			// Every touch is processed in turn, so with several fingers the last one decides the
			// button position.
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					touchPoint = touch.position;
				}
				
				if(isMovePressed) // if the "move" arrow is pressed
				{
					// The button follows the finger's offset from where the touch began, within
					// 100 units of its rest position.
					if(moveButton.localPosition.x >= (defaultPosition.x-100f) && moveButton.localPosition.x <= (defaultPosition.x+100f)) // and it's within the range
					{
						moveButton.localPosition = new Vector2(defaultPosition.x + (touch.position.x - touchPoint.x), defaultPosition.y); // move the arrow along x
					}
					// Past the edge the button is clamped and the shooter steps moveSpeed per
					// frame. For example, dragging 150 units right moves him 0.05 each frame, up
					// to x = 5.
					if(moveButton.localPosition.x > (defaultPosition.x+100f)) // if the arrow goes further right
					{
						moveButton.localPosition = new Vector2(defaultPosition.x+100f, defaultPosition.y); // bring it back
						if(transform.position.x <= 4.95) // then if we're still within the bounds
						{
							// y and z are always forced to 0.
							transform.position = new Vector3(transform.position.x + moveSpeed,0,0); // change the position of the player right
						}
						else if(transform.position.x >= 5f) // else leave it where it is
						{
							transform.position = new Vector3(5f,0,0);
						}
					}
					if(moveButton.localPosition.x < (defaultPosition.x-100f)) // if it goes further left
					{
						moveButton.localPosition = new Vector2(defaultPosition.x-100f, defaultPosition.y); // bring it back
						if(transform.position.x >= -4.95) // then if we're still within the bounds
						{
							transform.position = new Vector3(transform.position.x - moveSpeed,0,0); // change the position of the player left
						}
						else if(transform.position.x <= -5f)
						{
							transform.position = new Vector3(-5f,0,0); // else leave it where it is
						}
					}
					// A drag of 1 unit or more counts as a move and cancels the pending tap, so
					// releasing will not flip direction.
					if(moveButton.localPosition.x <= defaultPosition.x-1 || moveButton.localPosition.x >= defaultPosition.x+1) // or if the player moves
					{
						moveTapped = false; // disable changing camera looking direction
						
						if(gameManager.gameMode == GameManager.GameMode.horse) // if in horse mode
						{
							gameManager.replayShotButton.SetActive(false); // hide the replay shot button
							gameManager.commentaryText.text = string.Empty; // clear commentary
						}
					}
				}
				else // when no longer pressed
				{
					// Snaps the button back whenever it is not held.
					moveButton.localPosition = defaultPosition; // reset the "move" button position
				}
			}
		}
	}

	/// <summary>
	/// Resets the position when recieving the Restart Action
	/// </summary>
	private void resetPosition()
	{
		// After a game ends P1 faces right and P2 faces left.
		if(player.player == 1) // if we are P1
			{
			player.shotDirectionRight(); // reset position
			}
			else if(player.player == 2) // if we are P2
			{
				player.shotDirectionLeft(); // reset position
			}
	}

	/// <summary>
	/// Moves the player to a new position.
	/// </summary>
	private void changePosition(int number)
	{
		if(gameManager.gameMode == GameManager.GameMode.streak) // when in streak mode
		{
			// Float Random.Range includes both bounds, so x lands in [-3.25, 3.25].
			randomPosition = Random.Range(-3.25f, 3.25f); // pick a random position inside the radius
			transform.position = new Vector3(randomPosition,0,0); // change the player position
		}
	}

	/// <summary>
	/// Sets isMovePressed to true
	/// </summary>
	public void onMoveButtonPressed()
	{
		// Counts as a tap until a drag clears moveTapped.
		isMovePressed = true;
		moveTapped = true;
		moveArrowRight.SetActive(false);
		moveArrowLeft.SetActive(false);
	}

	/// <summary>
	/// Sets isMovePressed to false
	/// </summary>
	public void onMoveButtonUnpressed()
	{
		isMovePressed = false;
		moveArrowRight.SetActive(true);
		moveArrowLeft.SetActive(true);
		if(moveTapped) // if tapping the move button
		{
			changeDirection(); // change the direction of the shot
			moveTapped = false; // and reset it
		}

	}

	/// <summary>
	/// Changes the player's direction.
	/// </summary>
	private void changeDirection()
	{
		// An inactive shooter is never flipped.
		if(player.gameObject.activeSelf)
		{
			if(player.shotDirection == 1 && player.shotDirection != -1) // if shooting right
			{
				player.shotDirection = -1; // reverse the shot direction
				// A negative x scale mirrors the whole shooter, and alignText keeps its text the
				// right way round.
				player.transform.localScale = new Vector3(-1,1,1); // reverse player rotation
				player.alignText(); // realign the awesome text
			}
			else if(player.shotDirection == -1 && player.shotDirection != 1) // if shooting left
			{
				player.shotDirection = 1; // reverse the shot direction
				player.transform.localScale = new Vector3(1,1,1); // reverse player rotation
				player.alignText(); // realign the awesome text
			}
		}
	}
}
