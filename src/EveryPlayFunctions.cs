/*
 * Records gameplay video with Everyplay in step with the game's own events, and keeps the
 * Everyplay button, the recording toggle and the replay buttons showing whether recording is
 * available and whether the player has turned it off. OnEnable hooks handlers onto static events
 * of Everyplay, GameManager, Menu, Scoreboard, GameOptions and UnityAds, and OnDisable removes the
 * same set. The player's opt-out is the mere presence of the "RecordingOff" PlayerPrefs key; its
 * value is never read. A game start begins a recording, game end stops it two seconds later, and
 * pause and unpause pause and resume it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class EveryPlayFunctions : MonoBehaviour
{
    public GameObject replayButton;
    public GameObject pauseReplayButton;
    public Image everyPlayButton;
    public Image recordingButton;
    /// <summary>
    /// Sprites assigned through overrideSprite: active and inactive for the Everyplay button, on
    /// and off for the recording toggle.
    /// </summary>
    public Sprite everyPlayActive, everyPlayInactive, recordingOffSprite, recordingOnSprite;

    /// <summary>
    /// Every subscription here needs its matching removal in OnDisable, or a disabled or destroyed
    /// component would keep receiving these static events.
    /// </summary>
    void OnEnable()
    {
        Everyplay.ReadyForRecording += SetupRecording;
        Everyplay.UploadDidStart += UploadStarted;

        GameManager.StartGame += StartRecording;
        GameManager.ResetGame += StopRecording;
        GameManager.EndGame += StartDelay;
        GameManager.QuitGame += StopRecording;
        GameManager.ReplayShot += TakeThumbnail;

        GameManager.Paused += PauseRecording;
        GameManager.Unpaused += ResumeRecording;

        Menu.Options += CheckIfSupported;
        Scoreboard.setMetaData += SetMetadata;
        Scoreboard.ResetRecording += ResetRecording;
        GameOptions.Recording += ToggleRecording;

        UnityAds.isReplayReady += isRecordingSupported;
        UnityAds.shareReplay += ShareVideo;

        UnityAds.isEveryplaySupported += isEveryplaySupported;
        UnityAds.openEveryplay += ShowInterface;
    }
    void OnDisable()
    {
        Everyplay.ReadyForRecording -= SetupRecording;
        Everyplay.UploadDidStart -= UploadStarted;

        GameManager.StartGame -= StartRecording;
        GameManager.ResetGame -= StopRecording;
        GameManager.EndGame -= StartDelay;
        GameManager.QuitGame -= StopRecording;
        GameManager.ReplayShot -= TakeThumbnail;

        GameManager.Paused -= PauseRecording;
        GameManager.Unpaused -= ResumeRecording;

        Menu.Options -= CheckIfSupported;
        Scoreboard.setMetaData -= SetMetadata;
        Scoreboard.ResetRecording -= ResetRecording;
        GameOptions.Recording -= ToggleRecording;

        UnityAds.isReplayReady -= isRecordingSupported;
        UnityAds.shareReplay -= ShareVideo;

        UnityAds.isEveryplaySupported -= isEveryplaySupported;
        UnityAds.openEveryplay -= ShowInterface;
    }
    /// <summary>
    /// Runs when the options menu opens; the toggle shows on only with no opt-out and Everyplay
    /// ready, so a device that supports Everyplay but is not yet ready shows it off.
    /// </summary>
    private void CheckIfSupported()
    {
        if (!Everyplay.IsSupported())
        {
            everyPlayButton.overrideSprite = everyPlayInactive;
        }
        else
        {
            everyPlayButton.overrideSprite = everyPlayActive;
        }

        if (!PlayerPrefs.HasKey("RecordingOff") && Everyplay.IsReadyForRecording())
        {
            recordingButton.overrideSprite = recordingOnSprite;
        }
        else
        {
            recordingButton.overrideSprite = recordingOffSprite;
        }
    }
    /// <summary>
    /// Receives Everyplay's readiness flag; the replay buttons appear only when it is true and the
    /// player has not opted out.
    /// </summary>
    public void SetupRecording(bool enabled)
    {
        if (!PlayerPrefs.HasKey("RecordingOff") && enabled)
        {
            recordingButton.overrideSprite = recordingOnSprite;
            pauseReplayButton.SetActive(true);
            replayButton.SetActive(true);
        }
        else
        {
            recordingButton.overrideSprite = recordingOffSprite;
            pauseReplayButton.SetActive(false);
            replayButton.SetActive(false);
        }
    }
    /// <summary>
    /// Same check as the toggle; when it fails, the replay buttons are hidden so no replay is
    /// offered for a round that was never recorded.
    /// </summary>
    private void StartRecording()
    {
        if (!PlayerPrefs.HasKey("RecordingOff") && Everyplay.IsReadyForRecording())
        {
            replayButton.SetActive(true);
            pauseReplayButton.SetActive(true);
            Everyplay.StartRecording();
        }
        else
        {
            replayButton.SetActive(false);
            pauseReplayButton.SetActive(false);
        }
    }
    private void StartDelay()
    {
        StartCoroutine(DelayStopRecording());
    }
    /// <summary>
    /// Checks IsRecording before waiting; if a reset or quit stops the recording during the two
    /// seconds, StopRecording's own check turns the late call into a no-op.
    /// </summary>
    private IEnumerator DelayStopRecording()
    {
        if (Everyplay.IsRecording())
        {
            yield return new WaitForSeconds(2);
            StopRecording();
        }
    }
    private void StopRecording()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }
    /// <summary>
    /// Stopping first closes the old recording before StartRecording checks the opt-out and
    /// readiness again and begins a new one.
    /// </summary>
    private void ResetRecording(int reset)
    {
        StopRecording();
        StartRecording();
    }
    private void PauseRecording()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.PauseRecording();
        }
    }
    /// <summary>
    /// Tests IsPaused rather than IsRecording, because the recording it resumes is the one
    /// PauseRecording paused.
    /// </summary>
    private void ResumeRecording()
    {
        if (Everyplay.IsPaused())
        {
            Everyplay.ResumeRecording();
        }
    }
    /// <summary>
    /// Once an upload of the recording begins, the replay button is hidden.
    /// </summary>
    private void UploadStarted(int videoID)
    {
        replayButton.SetActive(false);
    }
    public void ShareVideo()
    {
        Everyplay.ShowSharingModal();
    }
    public void ShowReplay()
    {
        Everyplay.PlayLastRecording();
    }
    public void ShowInterface()
    {
        Everyplay.Show();
    }
    private void TakeThumbnail()
    {
        Everyplay.TakeThumbnail();
    }
    private void SetMetadata(string key, object value)
    {
        Everyplay.SetMetadata(key, value);
    }
    /// <summary>
    /// Switching on deletes the opt-out key, but the toggle sprite only turns on when Everyplay
    /// supports recording. Switching off stores the key and shows off; nothing here stops a
    /// recording in progress, so it takes effect from the next StartRecording.
    /// </summary>
    private void ToggleRecording(bool On)
    {
        if (On)
        {
            if (PlayerPrefs.HasKey("RecordingOff"))
            {
                PlayerPrefs.DeleteKey("RecordingOff");
            }
            if (Everyplay.IsRecordingSupported())
            {
                recordingButton.overrideSprite = recordingOnSprite;
            }
        }
        else
        {
            PlayerPrefs.SetInt("RecordingOff", 1);
            recordingButton.overrideSprite = recordingOffSprite;
        }
    }
    /// <summary>
    /// Answers UnityAds with the same opt-out and readiness test StartRecording uses, so a replay
    /// is offered only when one could have been recorded.
    /// </summary>
    private bool isRecordingSupported()
    {
        if (!PlayerPrefs.HasKey("RecordingOff") && Everyplay.IsReadyForRecording())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    private bool isEveryplaySupported()
    {
        if (Everyplay.IsSupported())
        {
            return true;
        }
        return false;
    }
}
