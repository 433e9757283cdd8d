/*
 * Runs the game clock text for the current GameManager mode: it counts down each frame once
 * started, beeps once a second over the last ten seconds, and raises clockHasExpired at 0.
 * GameManager events start it, reset it for a new game or quarter, and stop it, while a made shot
 * refills it to 24 in streak mode. Horse and trick-shot modes set it to 0 and show no time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public GameManager gameManager;
    public AudioManager audioManager;
    public float clock = 0;
    /// <summary>
    /// Knockout lengths in seconds, picked by clockValue 0 or 1, so at least two entries are
    /// needed.
    /// </summary>
    public float[] clockTime;
    private int clockValue;
    private bool clockStart;
    private Text clockText;
    public Text knockoutLengthText;

    public delegate void ClockFunction();
    /// <summary>
    /// Raised when the clock reaches 0 and invoked without a null check, so a listener must be
    /// attached while the clock runs.
    /// </summary>
    public static event ClockFunction clockHasExpired;

    /// <summary>
    /// Next second due a beep; 10 means none has played yet, and setClock and resetClock put it
    /// back.
    /// </summary>
    private int countdown = 10;


    private void OnEnable()
    {
        GameManager.StartClock += startClock;
        GameManager.ResetGame += setClock;
        GameManager.NextQuarter += setClock;
        GameManager.EndGame += stopClock;

        Basketball.P1HoopShotMade += resetClock;
        Basketball.P2HoopShotMade += resetClock;
    }

    private void OnDisable()
    {
        GameManager.StartClock -= startClock;
        GameManager.ResetGame -= setClock;
        GameManager.NextQuarter -= setClock;
        GameManager.EndGame -= stopClock;

        Basketball.P1HoopShotMade -= resetClock;
        Basketball.P2HoopShotMade -= resetClock;
    }

    private void Start()
    {
        clockText = GetComponent<Text>();
    }

    private void Update()
    {
        if(clockStart)
        {
            if (clock > 0) //if clock is positive
            {
                clock -= Time.deltaTime; //decrement the clock

                // The text turns red below 10. Each frame plays at most one beep, stepping
                // countdown down as the clock passes each whole second; at 9.98 with countdown 10
                // it beeps and moves to 9, and a frame that skips two seconds catches up on later
                // frames.
                if (clock <= 11)
                {
                    if(clock < 10) { clockText.color = Color.red; }
                    else { clockText.color = Color.white; }

                    if (clock <= 10 && countdown == 10) //counts 9s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 9;
                    }
                    else if (clock <= 9 && countdown == 9) //counts 8s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 8;
                    }
                    else if (clock <= 8 && countdown == 8) //counts 7s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 7;
                    }
                    else if (clock <= 7 && countdown == 7) //counts 6s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 6;
                    }
                    else if (clock <= 6 && countdown == 6) //counts 5s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 5;
                    }
                    else if (clock <= 5 && countdown == 5) //counts 4s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 4;
                    }
                    else if (clock <= 4 && countdown == 4) //counts 3s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 3;
                    }
                    else if (clock <= 3 && countdown == 3) //counts 2s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 2;
                    }
                    else if (clock <= 2 && countdown == 2) //counts 1s
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 1;
                    }
                    else if (clock <= 1 && countdown == 1) // counts ending buzz
                    {
                        audioManager.countdownSFX.Play();
                        countdown = 0;
                    }
                }
            }
            else if (clock <= 0) { //else if clock is 0
                clock = 0; //clamp clock to 0
                clockHasExpired(); //exectute event
                clockStart = false;
            }

            if(gameManager.gameMode != GameManager.GameMode.horse 
                && gameManager.gameMode != GameManager.GameMode.trickshot) 
            { 
                clockText.text = clock.ToString("f1"); 
            }
        }
    }

    private void startClock()
    {
        clockStart = true;

        // Only streak mode refills on start; other modes run from the value setClock gave them.
        if (gameManager.gameMode == GameManager.GameMode.streak) { clock = 24; }
    }

    /// <summary>
    /// Only streak mode halts here; other modes keep running until they expire.
    /// </summary>
    private void stopClock()
    {
        if (gameManager.gameMode == GameManager.GameMode.streak)
        {
            clock = 0;
            clockStart = false;
        }
    }

    /// <summary>
    /// Loads the mode's starting value and leaves the clock paused until startClock. Knockout uses
    /// the saved length index when present, otherwise the current clockValue, which is 0 on a fresh
    /// start.
    /// </summary>
    private void setClock()
    {
        if(gameManager.gameMode == GameManager.GameMode.streak)
        { clock = 24; }
        else if (gameManager.gameMode == GameManager.GameMode.timed)
        { clock = 60; }
        else if (gameManager.gameMode == GameManager.GameMode.pepperrock) 
        { clock = 0; }
        else if (gameManager.gameMode == GameManager.GameMode.knockout)
        {
            if (PlayerPrefs.HasKey("knockouttime"))
            {
                clockValue = PlayerPrefs.GetInt("knockouttime"); 
                clock = clockTime[clockValue];
                knockoutLengthText.text = "LENGTH: " + clock + " SEC"; 
            }
            else { clock = clockTime[clockValue]; }
        }
        else if (gameManager.gameMode == GameManager.GameMode.horse || gameManager.gameMode == GameManager.GameMode.trickshot)
        { clock = 0; }

        if (gameManager.gameMode != GameManager.GameMode.horse && gameManager.gameMode != GameManager.GameMode.trickshot)
        { clockText.text = clock.ToString("f1"); }
        else { clockText.text = string.Empty; }

        clockText.color = Color.white;
        countdown = 10;
        clockStart = false;
    }

    private void resetClock(int number)
    {
        // Every made shot in streak mode restarts the full 24 seconds and resumes counting, even
        // after expiry.
        if (gameManager.gameMode == GameManager.GameMode.streak)
        {
            clock = 24;
            clockText.text = clock.ToString("f1");
            clockText.color = Color.white;
            countdown = 10;
            clockStart = true;
        }
    }

    /// <summary>
    /// Toggles the knockout length between the two entries. Index 1 is saved, and index 0 is stored
    /// by deleting the key, so setClock reads its absence as 0.
    /// </summary>
    public void changeClockTime()
    {
        audioManager.buttonClickSFX.Play();

        if (clockValue == 0)
        {
            clockValue = 1;
            clock = clockTime[clockValue];
            knockoutLengthText.text = "LENGTH: " + clock + " SEC";
            PlayerPrefs.SetInt("knockouttime", clockValue);
        }
        else
        {
            clockValue = 0;
            clock = clockTime[clockValue];
            knockoutLengthText.text = "LENGTH: " + clock + " SEC";
            PlayerPrefs.DeleteKey("knockouttime");
        }

        clockText.text = clock.ToString("f1");
    }
}
