using UnityEngine;

public class PowerMeter : MonoBehaviour 
{
	public ShootBasketball player; // reference to the player object
	
	private void Update() // make the power arrow point in the correct direction, classic shot only
	{
		if(!player.freeAim)
		{
			// Full power points the arrow at 0 degrees, and zero power points it at 90.
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, ((100-player.shotPowerPercentage)/100)*90f);
		}
	}
}
