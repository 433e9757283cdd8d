/*
 * Drives a spectator's Animator from game events. A made shot starts a cheer after a random delay,
 * clock expiry or a tied high score raises the hands or stands the spectator up, and a miss or a
 * reset sits them back down. Three flags carry the state. clockExpired is mirrored into the
 * Animator's clockExpired bool. cheering is set while a cheer or hands-up is under way and cleared
 * when it ends. tiedHighScore is set by a new high score. Every reaction starts as a coroutine
 * with a random 0 to 0.25 second delay, so spectators react at staggered moments.
 */
using System.Collections;
using UnityEngine;

public class Spectator : MonoBehaviour
{
    public GameManager gameManager;
    public Animator anim;
    bool clockExpired, cheering, tiedHighScore;

    void OnEnable()
    {
        Basketball.P1HoopShotMade += spectatorCheer;
        Basketball.P2HoopShotMade += spectatorCheer;
        Basketball.ShotMissed += spectatorStop;
        Clock.clockHasExpired += spectatorHandsUp;
        GameManager.ResetGame += resetSpectator;
        GameManager.NextQuarter += resetSpectator;
        Scoreboard.NewHighScore += setHighScore;
        Scoreboard.TiedHighScore += scoreTied;
    }

    void OnDisable()
    {
        Basketball.P1HoopShotMade -= spectatorCheer;
        Basketball.P2HoopShotMade -= spectatorCheer;
        Basketball.ShotMissed -= spectatorStop;
        Clock.clockHasExpired -= spectatorHandsUp;
        GameManager.ResetGame -= resetSpectator;
        GameManager.NextQuarter -= resetSpectator;
        Scoreboard.NewHighScore -= setHighScore;
        Scoreboard.TiedHighScore -= scoreTied;
    }

    void spectatorCheer(int player)
    {
		// Before expiry, a made shot starts a cheer only if none is running. After expiry it leads
		// to clapping, unless a high score was set in streak mode.
		if (!clockExpired) 
		{
            if (!cheering)
            {
                StartCoroutine(delayCheer(UnityEngine.Random.Range(0f, 0.25f)));
            }
        }
		else
		{
			if (tiedHighScore) 
			{
				if (gameManager.gameMode == GameManager.GameMode.streak)
				{
					// In streak mode with a high score, expiry is undone both here and in the
					// Animator, so later shots take the normal cheer path again.
					clockExpired = false;
					anim.SetBool("clockExpired", false);
					if (!cheering)
					{
						StartCoroutine(delayCheer(UnityEngine.Random.Range(0f, 0.25f)));
					}
					else
					{
						StartCoroutine(delayClap(UnityEngine.Random.Range(0f, 0.25f)));
					}
				}					
                else
				{
					StartCoroutine(delayClap(UnityEngine.Random.Range(0f, 0.25f)));
				}
			} 
			else 
			{
				StartCoroutine(delayClap(UnityEngine.Random.Range(0f, 0.25f)));
			}
		}
    }

    IEnumerator delayCheer(float seconds)
    {
        cheering = true;
        // The int Range gives 0 to 5. 0 or 1 stands and then sits; 2 or 3 raises the hands and
        // then lowers them; 4 or 5 skips the delay and stands only when tiedHighScore is set.
        int x = UnityEngine.Random.Range(0, 6);
        if (x > 3) { seconds = 0; }

        yield return new WaitForSeconds(seconds);   
        if (x <= 1)
        {
            anim.Play("spectator_stand");
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f)); 
            anim.Play("spectator_sit_down");
        }
        else if (x <= 3)
        {
            anim.Play("spectator_hands_up");
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            anim.Play("spectator_sitting_hands_down");
        }
        else
        {
            if (tiedHighScore) 
			{
                anim.Play("spectator_stand");
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
                anim.Play("spectator_sit_down");
            }
        }

        // This clears cheering only after any pose has finished, so new shots during the pose
        // start no second cheer.
        cheering = false;
    }

    IEnumerator delayClap(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // A clap follows only from a standing or hands-up pose; from any other state nothing
        // plays, but cheering is still cleared.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_stand"))
        {
            anim.Play("spectator_standing_clap");
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
            anim.Play("spectator_sit_down");
        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_hands_up"))
        {
            anim.Play("spectator_sitting_clap");
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
            anim.Play("spectator_sitting_hands_down");
        }

        cheering = false;
    }

    void spectatorHandsUp() 
    {
        clockExpired = true;
        anim.SetBool("clockExpired", true);

        // At expiry, hands go up only while at least one ball is still active.
        if (gameManager.ballsActive > 0)
        {            
            StartCoroutine(delayHandsUp(UnityEngine.Random.Range(0f, 0.25f)));
        }
    }

    void scoreTied(int number)
    {
        clockExpired = true;
        anim.SetBool("clockExpired", true);

        // Unlike clock expiry, a tie raises the hands whether or not any ball is active.
        StartCoroutine(delayHandsUp(UnityEngine.Random.Range(0f, 0.25f)));
    }

    IEnumerator delayHandsUp(float seconds)
    {
        // cheering stays true when this coroutine ends; delayClap, delayStop, a finished
        // delayCheer or resetSpectator clear it later.
        cheering = true;

        yield return new WaitForSeconds(seconds);  
        
        // The int Range gives 0 to 2, so hands up comes two times in three and standing one time
        // in three.
        int x = UnityEngine.Random.Range(0, 3);
        if (x >= 1)
        {
            anim.Play("spectator_hands_up");
        }
        else
        {
            anim.Play("spectator_stand");
        }
    }

    void spectatorStop(int player)
    {
        // After expiry, a miss sits the spectator down only once no balls are active and a
        // reaction is showing; in streak mode every miss does.
        if (clockExpired && gameManager.ballsActive == 0 && cheering) 
        {
            StartCoroutine(delayStop(UnityEngine.Random.Range(0f, 0.25f)));
        }
        else if (gameManager.gameMode == GameManager.GameMode.streak)
        {
            StartCoroutine(delayStop(UnityEngine.Random.Range(0f, 0.25f)));
        }
    }

    IEnumerator delayStop(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_stand"))
        {
            anim.Play("spectator_sit_down");
        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_hands_up"))
        {
            anim.Play("spectator_sitting_hands_down");
        }

        cheering = false;
    }

    void setHighScore(int number) 
    {
        // Sets the flag that spectatorCheer and delayCheer check to choose cheering or clapping
        // after expiry.
        tiedHighScore = true;
    }

    void resetSpectator() 
    {
        // Both a full reset and a new quarter come here; a standing or hands-up pose is returned
        // to sitting before every flag is cleared.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_stand"))
		{
			anim.Play("spectator_sit_down");
		}
		else if (anim.GetCurrentAnimatorStateInfo(0).IsName("spectator_hands_up"))
		{
			anim.Play("spectator_sitting_hands_down");
		}

        cheering = false;
        clockExpired = false;
        tiedHighScore = false;
        anim.SetBool("clockExpired", false);
    }
}
