/*
 * Tints this object's material each frame by the arrow pivot's z rotation: green within 315–325
 * degrees, yellow in the bands just outside, red elsewhere.
 */
using UnityEngine;

public class ArrowColor : MonoBehaviour {

    public GameManager gameManager;
    public ShotAngleArrow arrowPivot;

	void Update ()
    {
        if (gameManager.gameMode != GameManager.GameMode.streak)
        {
            // Streak mode skips these bands and is always green.
            if (arrowPivot.transform.localEulerAngles.z < 310 || arrowPivot.transform.localEulerAngles.z > 330)
                GetComponent<Renderer>().material.color = Color.red;

            else if (arrowPivot.transform.localEulerAngles.z > 315 && arrowPivot.transform.localEulerAngles.z < 325)
                GetComponent<Renderer>().material.color = Color.green;

            else
                GetComponent<Renderer>().material.color = Color.yellow;
        }

        else
            GetComponent<Renderer>().material.color = Color.green;
    }
}
