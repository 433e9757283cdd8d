/*
 * Keeps the music, sound-effect, recording and graphics settings as PlayerPrefs flags and
 * broadcasts each change through static events for other components to act on. Start replays the
 * stored flags once, sending false for each flag it finds and swapping button sprites, then hides
 * its own object. The toggle methods, wired to buttons, flip a flag, raise the matching event,
 * update sprites and play the click sound. A setting counts as off (or, for graphics, high) only
 * by whether its key exists; the stored value 1 is never read.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOptions : MonoBehaviour
{
    public AudioManager     audioManager;
    public Image            musicButton;
    public Image            pauseMusicButton;
    public Image            sfxButton;
    public Image            pauseSfxButton;
    public Image            recordingButton;
    public Image            graphicsButton;
    public Sprite           musicOffSprite;
    public Sprite           musicOnSprite;
    public Sprite           sfxOffSprite;
    public Sprite           sfxOnSprite;
    public Sprite           recordingOffSprite;
    public Sprite           graphicsLowSprite;
    public Sprite           graphicsHighSprite;

    /// <summary>
    /// The events are static, so listeners subscribe on the class without a reference to this
    /// component. For Graphics the argument is inverted: false means high detail and true means
    /// low.
    /// </summary>
    public delegate void    Options(bool On);
    public static event     Options Music;
    public static event     Options SFX;
    public static event     Options Recording;
    public static event     Options Graphics;


    /// <summary>
    /// Only keys that exist are replayed, so settings left at their default raise no event here and
    /// listeners start in their own default state.
    /// </summary>
    void Start()
    {        
        if (PlayerPrefs.HasKey("MusicOff"))
        {
            Music(false);                
            musicButton.overrideSprite = musicOffSprite;  
            pauseMusicButton.overrideSprite = musicOffSprite;  
        }            

        if (PlayerPrefs.HasKey("SFXOff"))
        {
            SFX(false);                               
            sfxButton.overrideSprite = sfxOffSprite;  
            pauseSfxButton.overrideSprite = sfxOffSprite;  
        }

        if (PlayerPrefs.HasKey("RecordingOff"))
        {
            Recording(false);
            recordingButton.overrideSprite = recordingOffSprite;  
        }

        if (PlayerPrefs.HasKey("GraphicHigh"))
        {
            Graphics(false);
            graphicsButton.overrideSprite = graphicsHighSprite;
        }

        // Deactivates this panel once the saved state is applied, so it starts hidden until
        // opened.
        gameObject.SetActive(false);              
    }

    /// <summary>
    /// The main and pause-menu buttons always get the same sprite, which keeps the two in step.
    /// Example: with MusicOff saved, a tap sends Music(true), shows the on sprite and deletes the
    /// key.
    /// </summary>
    public void toggleMusic()
    {   
        if (PlayerPrefs.HasKey("MusicOff"))
        {
            Music(true);              
            musicButton.overrideSprite = musicOnSprite;  
            pauseMusicButton.overrideSprite = musicOnSprite;
            PlayerPrefs.DeleteKey("MusicOff");
        }
        else
        {
            Music(false);              
            musicButton.overrideSprite = musicOffSprite;  
            pauseMusicButton.overrideSprite = musicOffSprite;  
            PlayerPrefs.SetInt("MusicOff", 1);
        }
        audioManager.buttonClickSFX.Play();
    }

    public void toggleSFX()
    {
        if (PlayerPrefs.HasKey("SFXOff"))
        {
            SFX(true);             
            sfxButton.overrideSprite = sfxOnSprite;
            pauseSfxButton.overrideSprite = sfxOnSprite;
            PlayerPrefs.DeleteKey("SFXOff");
        }
        else
        {
            SFX(false);            
            sfxButton.overrideSprite = sfxOffSprite;
            pauseSfxButton.overrideSprite = sfxOffSprite;
            PlayerPrefs.SetInt("SFXOff", 1);
        }
        audioManager.buttonClickSFX.Play();
    }

    public void toggleRecording()
    {
        if (PlayerPrefs.HasKey("RecordingOff"))
        {
            Recording(true);
        }
        else
        {
            Recording(false);
        }
        audioManager.buttonClickSFX.Play();
    }

    /// <summary>
    /// Example: with GraphicHigh absent, a tap sends Graphics(false), shows the high sprite and
    /// saves the key; GraphicSetting then shows its extra detail.
    /// </summary>
    public void toggleGraphics()
    {
        if (PlayerPrefs.HasKey("GraphicHigh"))
        {            
            Graphics(true);
            graphicsButton.overrideSprite = graphicsLowSprite;
            PlayerPrefs.DeleteKey("GraphicHigh");
        }
        else
        {
            Graphics(false);
            graphicsButton.overrideSprite = graphicsHighSprite;
            PlayerPrefs.SetInt("GraphicHigh", 1);
        }
        audioManager.buttonClickSFX.Play();
    }
}
