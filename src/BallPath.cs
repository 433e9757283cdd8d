/*
 * Draws a predicted ball path with a LineRenderer while a free-aim player is dragging, or after
 * release unless hideBallPath is set. Each physics step, simulatePath reads the drag state on
 * ShootBasketball and writes shotAngle, touchVector and touchDistance back to it. It then shows
 * angle and power text for the game mode and sets how many points the line has. It then steps the
 * ball forward under gravity to place them. The point count depends on the player's horizontal
 * position and, in streak and horse modes, on the score or on-fire state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallPath : MonoBehaviour {

    public GameManager gameManager;
    public ShootBasketball player;
    public LineRenderer ballPath;
    private float shotPower;
    private float shotAnglePercentage;
    private int segmentCount = 100;
    private float segmentScale = 0.1f;

	void Start () {
        ballPath.sortingLayerName = "basketball";
        ballPath.sortingOrder = 0;
        ballPath.enabled = false;
    }
	
	void FixedUpdate () {

        // The power text is cleared once the shot is released, so only the line stays on screen.
        if ((player.freeAim && player.shotBegan) || (player.freeAim && player.shotReleased && !player.hideBallPath))
        {
            ballPath.enabled = true;
            simulatePath();

            if (player.shotReleased)
                player.powerText.text = string.Empty;
        }

        else
            ballPath.enabled = false;
    }

    /// <summary>
    /// Rebuilds the whole line from scratch on each call; nothing from the previous step's points
    /// is reused.
    /// </summary>
    void simulatePath()
    {
        if(player.shotBegan)
        {
            // The drag from touchPosition to touchPoint sets the direction; shotAngle is its unit
            // vector. A zero-length drag has none, so the path and readout stay as they were.
            player.touchVector = player.touchPoint - player.touchPosition;
            player.touchDistance = player.touchVector.magnitude;
            if (player.touchDistance == 0)
                return;
            player.shotAngle = player.touchVector / player.touchDistance;
        }

        // Multiplying by shotDirection makes the angle read positive for either facing.
        shotAnglePercentage = (Mathf.Rad2Deg * Mathf.Atan(player.shotAngle.y / player.shotAngle.x)) * player.shotDirection;

        // For a left-facing shot, a drag vector pointing right and down zeroes the direction. The
        // velocity then stays zero and every point sits at the start.
        if(player.shotDirection == -1)
        {
            if (player.touchPosition.x < player.touchPoint.x && player.touchPosition.y > player.touchPoint.y)
            {
                player.shotAngle = new Vector3(0, 0, 0);
                shotAnglePercentage = 0;
            }

            else if (player.touchPosition.x < player.touchPoint.x)
            {
                // A drag pointing right and up is clamped to straight up at 90 degrees, and the
                // line is hidden for this step.
                player.shotAngle = new Vector3(0, 1, 0);
                shotAnglePercentage = 90;
                ballPath.enabled = false;
            }
        }

        else if(player.shotDirection == 1)
        {
            // Mirror of the left-facing rules: a drag pointing left and down zeroes the direction,
            // and left and up clamps to vertical.
            if (player.touchPosition.x > player.touchPoint.x && player.touchPosition.y > player.touchPoint.y)
            {
                player.shotAngle = new Vector3(0, 0, 0);
                shotAnglePercentage = 0;
            }

            else if (player.touchPosition.x > player.touchPoint.x)
            {
                player.shotAngle = new Vector3(0, 1, 0);
                shotAnglePercentage = 90;
                ballPath.enabled = false;
            }
        }

        // Power is three times the drag length, shown as a share of 535. A drag of about 178.3
        // units therefore reads 100%.
        shotPower = player.touchDistance * 3;

        if(gameManager.gameMode == GameManager.GameMode.practice)
        {
            gameManager.commentaryText.text = "ANGLE: " + shotAnglePercentage.ToString("F1") + "'";
            gameManager.commentaryText.text += ("\nPOWER: " + (shotPower / 535f * 100).ToString("F1") + "%");
        }

        else if(gameManager.gameMode == GameManager.GameMode.trickshot || gameManager.gameMode == GameManager.GameMode.horse)
            player.powerText.text = (shotPower / 535f * 100).ToString("F1") + "%";

        // Clears text that the mode branches above may have just written, once the ball is away.
        if (player.shotReleased)
            player.powerText.text = string.Empty;

        // Point count for a left-facing shot: 10 points left of −3.25 and 25 right of 4. Between
        // them it grows with distance from −3.25, e.g. x = 0 with multiplier 90 gives round(0.5 ×
        // 90) + 10 = 55.
        if(player.shotDirection == -1)
        {
            if (player.transform.position.x < -3.25f)
                segmentCount = 10;

            else if(player.transform.position.x > 4)
                segmentCount = 25;

            else if (gameManager.gameMode == GameManager.GameMode.streak)
            {
                // In streak the multiplier is 90 − score/2 below 50 points, e.g. a score of 20
                // gives 80, and a fixed 65 from 50 on, so the preview shortens as the streak
                // grows.
                if(gameManager.scoreboard.P2Score < 50)
                    segmentCount = (int)(Mathf.Round((player.transform.position.x + 3.25f) / 6.5f * (90 - gameManager.scoreboard.P2Score / 2)) + 10);

                else
                    segmentCount = (int)(Mathf.Round((player.transform.position.x + 3.25f) / 6.5f * 65) + 10);
            }

            else if(gameManager.gameMode == GameManager.GameMode.horse)
            {
                // In horse, a player who is on fire gets the longer 90 multiplier; others get 65.
                if((player.player == 1 && gameManager.scoreboard.P1OnFire) || (player.player == 2 && gameManager.scoreboard.P2OnFire))
                    segmentCount = (int)(Mathf.Round((player.transform.position.x + 3.25f) / 6.5f * 90) + 10);

                else
                    segmentCount = (int)(Mathf.Round((player.transform.position.x + 3.25f) / 6.5f * 65) + 10);
            }

            else
                segmentCount = (int)(Mathf.Round((player.transform.position.x + 3.25f) / 6.5f * 90) + 10);
        }

        else if(player.shotDirection == 1)
        {
            // Right-facing mirror: 10 points right of 3.25 and 25 left of −4, otherwise measured
            // from 3.25. At x = −3.25 the multiplier 90 gives 90 + 10 = 100.
            if (player.transform.position.x > 3.25f)
                segmentCount = 10;

            else if (player.transform.position.x < -4)
                segmentCount = 25;

            else if (gameManager.gameMode == GameManager.GameMode.streak)
            {
                if(gameManager.scoreboard.P1Score < 50)
                    segmentCount = (int)(Mathf.Round(Mathf.Abs(player.transform.position.x - 3.25f) / 6.5f * (90 - gameManager.scoreboard.P1Score / 2)) + 10);

                else
                    segmentCount = (int)(Mathf.Round(Mathf.Abs(player.transform.position.x - 3.25f) / 6.5f * 65) + 10);
            }

            else if(gameManager.gameMode == GameManager.GameMode.horse)
            {
                if((player.player == 1 && gameManager.scoreboard.P1OnFire) || (player.player == 2 && gameManager.scoreboard.P2OnFire))
                    segmentCount = (int)(Mathf.Round(Mathf.Abs(player.transform.position.x - 3.25f) / 6.5f * 90) + 10);

                else
                    segmentCount = (int)(Mathf.Round(Mathf.Abs(player.transform.position.x - 3.25f) / 6.5f * 65) + 10);
            }

            else
                segmentCount = (int)(Mathf.Round(Mathf.Abs(player.transform.position.x - 3.25f) / 6.5f * 90) + 10);
        }

        Vector3[] segments = new Vector3[segmentCount];

        // The path starts at the player's x at a fixed height of 2.5.
        segments[0] = new Vector3(player.transform.position.x, 2.5f, 0);

        // Launch speed is scaled by the step's deltaTime before integration.
        Vector3 segVelocity = (player.shotAngle * shotPower * Time.deltaTime);

        for (int i = 1; i < segmentCount; i++)
        {
            // Each step's time is chosen so the ball moves segmentScale (0.1) units at the current
            // speed, e.g. speed 5 gives 0.02. A zero velocity gives zero time instead of dividing
            // by zero.
            float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude : 0;

            // Velocity is updated before position, so each point already uses the speed after
            // gravity.
            segVelocity = segVelocity + Physics.gravity * segTime;
            segments[i] = segments[i - 1] + segVelocity * segTime;
        }
        
        // The line fades from opaque white at the ball to fully transparent at its far end.
        Color ballPathColor = Color.white;
        Color ballPathColor2 = ballPathColor;
        ballPathColor.a = 1;
        ballPathColor2.a = 0;

        ballPath.SetColors(ballPathColor, ballPathColor2);
        // The vertex count must match segmentCount before SetPosition fills indices 0 to
        // segmentCount − 1.
        ballPath.SetVertexCount(segmentCount);

        for(int i = 0; i < segmentCount; i++)
        {
            ballPath.SetPosition(i, segments[i]);
        }
    }
}
