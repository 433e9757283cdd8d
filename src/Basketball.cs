using UnityEngine;

/// <summary>
/// One ball of a ball set. ShootBasketball activates it and sets its shot fields; the ball reports
/// the release, ends in a basket (falling into a hoop's trigger) or a miss (touching the floor),
/// and then goes back to its set, inactive and at rest.
/// </summary>
public class Basketball : MonoBehaviour
{
	public delegate void BBallAction(int player);
	public static event BBallAction ShotReleased;
	public static event BBallAction ShotMissed;
	public static event BBallAction P1HoopShotMade;
	public static event BBallAction P2HoopShotMade;
	public static event BBallAction EndReplay;
	public static event BBallAction IncreaseStamina;

	public int player;
	public bool bounceAllowed;
	public bool isP2;
	public float shotAngle;
	public Vector3 shotPower;
	public int shotDirection;
	public float shotDistance;
	public bool replayBall;

	private bool releasePending;
	private bool shotEnded;

	void OnEnable()
	{
		GameManager.ResetGame += returnToSet;
		// ShootBasketball sets player and replayBall only after activating the ball, so the release
		// is reported on the first fixed step.
		releasePending = true;
		shotEnded = false;
	}

	void OnDisable()
	{
		GameManager.ResetGame -= returnToSet;
	}

	void FixedUpdate()
	{
		if (releasePending)
		{
			releasePending = false;
			if (!replayBall)
			{
				ShotReleased(player);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// A basket counts only while the ball is falling; player 1 shoots at "P1 Hoop" on the right.
		if (shotEnded || GetComponent<Rigidbody2D>().velocity.y >= 0)
		{
			return;
		}

		if (other.name == "P1 Hoop")
		{
			if (!replayBall)
			{
				P1HoopShotMade(player);
			}
			endShot();
		}
		else if (other.name == "P2 Hoop")
		{
			if (!replayBall)
			{
				P2HoopShotMade(player);
			}
			endShot();
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (shotEnded || collision.gameObject.name != "Floor")
		{
			return;
		}

		// With bounceAllowed the first floor touch is a bounce and the second one the miss.
		if (bounceAllowed)
		{
			bounceAllowed = false;
		}
		else
		{
			if (!replayBall)
			{
				ShotMissed(player);
			}
			endShot();
		}
	}

	/// <summary>
	/// A shot ball goes back to its shooter's rack; a replay ball took no stamina and only ends the
	/// replay. The per-shot flags are cleared and the ball stops before it returns to the pool.
	/// </summary>
	void endShot()
	{
		if (replayBall)
		{
			EndReplay(player);
		}
		else
		{
			IncreaseStamina(player);
		}

		returnToSet();
	}

	/// <summary>
	/// Also a ball still in the air when the game is reset, quit or restarted goes back to its set,
	/// without a result, so it can't count in the next game.
	/// </summary>
	void returnToSet()
	{
		shotEnded = true;
		bounceAllowed = false;
		replayBall = false;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = Vector2.zero;
		body.angularVelocity = 0f;
		gameObject.SetActive(false);
	}
}
