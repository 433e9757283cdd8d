using UnityEngine;

/// <summary>
/// In classic aim, bounces the power box once per shot and puts it back after release.
/// </summary>
public class PowerBox : MonoBehaviour 
{
	public Rigidbody2D box; // the KO power box
	public ShootBasketball player;

	private void FixedUpdate()
	{
		if(!player.freeAim) // only in classic shot
		{
			// Zero velocity is taken as landed, which re-arms the jump.
			if(box.velocity == Vector2.zero) // once the box has "hit" the surface, let it jump again
			{
				player.isGrounded = true;
			}
			if(player.shotBegan && player.isGrounded) // if it's the shot's moment and the box is allowed to jump (still on the ground)
			{
				box.AddForce(new Vector2(0,250f)); // add upwards force
				// Cleared here so the force is added only once per landing.
				player.isGrounded = false; // then make it think that it's not on the ground (because it's not)
			}
			else if(player.shotReleased) // when the shot is released
			{
				box.transform.localPosition = new Vector2(0f, 0.1401f); // reset the localposition of the box (weird but it works)
			}
		}
	}
}
