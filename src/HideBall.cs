/*
 * Makes a player's ball sprite transparent once a shot is released in streak, horse and trickshot
 * modes. The color comes back when the clock expires, the game resets, a replay ends, or a shot is
 * made or missed. The restored color is white for every root except "P2", which gets a fixed tint.
 * Update reapplies transparency each frame while shotReleased is true, so a restore only sticks
 * once that flag is false.
 */
using UnityEngine;

public class HideBall : MonoBehaviour
{
    public GameManager          gameManager;

    public ShootBasketball      player;
    public SpriteRenderer       ballSprite;

    void OnEnable()
    {
        Clock.clockHasExpired += new Clock.ClockFunction(clockExpired);
        GameManager.ResetGame += new GameManager.GameStates(resetPlayer);
        GameManager.EndReplay += new GameManager.GameStates(endReplay);

        Basketball.P1HoopShotMade += new Basketball.BBallAction(newBall);
        Basketball.P2HoopShotMade += new Basketball.BBallAction(newBall);
        Basketball.ShotMissed += new Basketball.BBallAction(missedNewBall);
        
        // Runs on enable so the ball shows in its player color straight away.
        resetPlayer();
    }

    void OnDisable()
    {
        Clock.clockHasExpired -= new Clock.ClockFunction(clockExpired);
        GameManager.ResetGame -= new GameManager.GameStates(resetPlayer);
        GameManager.EndReplay -= new GameManager.GameStates(endReplay);

        Basketball.P1HoopShotMade -= new Basketball.BBallAction(newBall);
        Basketball.P2HoopShotMade -= new Basketball.BBallAction(newBall);
        Basketball.ShotMissed -= new Basketball.BBallAction(missedNewBall);
    }

    void Update()
    {
        if (player.shotReleased)
        {
            // In every other mode the ball stays visible during the shot.
            if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot)
            {
                ballSprite.color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    public void clockExpired()
    {
        if (transform.root.name != "P2")
        {
            ballSprite.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            ballSprite.color = new Color(0.702f, 0.919f, 0.324f, 1f);
        }
    }

    public void resetPlayer()
    {
        if (transform.root.name != "P2")
        {
            ballSprite.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            ballSprite.color = new Color(0.702f, 0.919f, 0.324f, 1f);
        }
    }

    /// <summary>
    /// Reuses newBall, so after a replay the ball reappears with its player color only in the three
    /// hiding modes.
    /// </summary>
    void endReplay()
    {        
        newBall (0);
    }

    /// <summary>
    /// A made shot restores the ball only in the three hiding modes; in other modes it was never
    /// hidden.
    /// </summary>
    void newBall(int number)
    {
        if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot)
        {
            if (transform.root.name != "P2")
            {
                ballSprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                ballSprite.color = new Color(0.702f, 0.919f, 0.324f, 1f);
            }
        }
    }

    void missedNewBall(int number)
    {
        if (gameManager.gameMode == GameManager.GameMode.streak || gameManager.gameMode == GameManager.GameMode.horse)
        {
            if (transform.root.name != "P2")
            {
                ballSprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                ballSprite.color = new Color(0.702f, 0.919f, 0.324f, 1f);
            }
        }
        else if (gameManager.gameMode == GameManager.GameMode.trickshot)
        {
            if (transform.root.name != "P2")
            {
                ballSprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                ballSprite.color = new Color(0.702f, 0.919f, 0.324f, 1f);
            }
        }
    }
}
