/*
 * Turns quick horizontal swipes into team changes while the game settings menu and player 2's
 * object are both active. Player 1's swipes count only on the left half of the screen and player
 * 2's only on the right half. A touch that begins records its start time and position. On release
 * it counts as a swipe if it took under 0.5 seconds, travelled more than 50 pixels and moved more
 * along x than along y. A rightward swipe calls cycleForward and a leftward swipe calls
 * cycleBackward. The start time, start position and isSwipe are single fields shared by every
 * touch in the loop.
 */
using UnityEngine;

public class TeamSwipe : MonoBehaviour
{
    public GameManager gameManager;    
    public TeamSelection teamSelection;

    float fingerStartTime = 0.0f;    
    bool isSwipe = false;
    Vector2 fingerStartPos = Vector2.zero;

    /// <summary>
    /// Distances are in screen pixels and times are in seconds from Time.time.
    /// </summary>
    float minSwipeDist  = 50.0f;
    float maxSwipeTime = 0.5f;

    void Update()
    {  
        if (gameManager.menu.gameSettings.activeSelf == true && gameManager.player2.gameObject.activeSelf == true)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches) 
                {

                if (teamSelection.player.player == 1)
                    {
                        // Screen.width / 2 is integer division, and a touch exactly on that
                        // midline matches neither player's half.
                        if (touch.position.x < Screen.width / 2)
                        {
                            switch(touch.phase)
                            {
                                case TouchPhase.Began :                     
                                    isSwipe = true;
                                    fingerStartTime = Time.time;
                                    fingerStartPos = touch.position;
                                break;
                                case TouchPhase.Canceled :
                                    // A cancelled touch clears isSwipe, so its release cannot
                                    // change the team.
                                    isSwipe = false;
                                break;
                                case TouchPhase.Ended :
                                    
                                    // Example: a touch from (100, 300) to (220, 330) in 0.2
                                    // seconds travels about 124 pixels, mostly along x, so it is a
                                    // rightward swipe.
                                    float gestureTime = Time.time - fingerStartTime;
                                    float gestureDist = (touch.position - fingerStartPos).magnitude;

                                    if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
                                        Vector2 direction = touch.position - fingerStartPos;
                                        Vector2 swipeType = Vector2.zero;
                                        
                                        // A mostly vertical swipe, or one at exactly 45 degrees,
                                        // fails this strict comparison and leaves swipeType at
                                        // zero, so the team does not change.
                                        if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
                                            swipeType = Vector2.right * Mathf.Sign(direction.x);
                                        }
                                        if(swipeType.x != 0.0f){
                                            if(swipeType.x > 0.0f){
                                                teamSelection.cycleForward();
                                            }
                                            else{
                                                teamSelection.cycleBackward();
                                            }
                                        }  
                                    }
                                break;
                            }
                        }
                    }
                    
                    // Mirrors player 1's branch, but for touches on the right half of the screen.
                    if (teamSelection.player.player == 2)
                    {
                        if (touch.position.x > Screen.width / 2)
                        {
                            switch(touch.phase)
                            {
                                case TouchPhase.Began :                     
                                    isSwipe = true;
                                    fingerStartTime = Time.time;
                                    fingerStartPos = touch.position;
                                break;
                                case TouchPhase.Canceled :
                                    isSwipe = false;
                                break;
                                case TouchPhase.Ended :
                                    
                                    float gestureTime = Time.time - fingerStartTime;
                                    float gestureDist = (touch.position - fingerStartPos).magnitude;

                                    if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
                                        Vector2 direction = touch.position - fingerStartPos;
                                        Vector2 swipeType = Vector2.zero;
                                        
                                        if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
                                            swipeType = Vector2.right * Mathf.Sign(direction.x);
                                        }
                                        if(swipeType.x != 0.0f){
                                            if(swipeType.x > 0.0f){
                                                teamSelection.cycleForward();
                                            }
                                            else{
                                                teamSelection.cycleBackward();
                                            }
                                        }  
                                    }
                                break;
                            }
                        }
                    }
                }                         
            }
        }
    }
}
