/*
 * Holds the game's audio sources and, while enabled, follows the GameOptions music and SFX events:
 * a music toggle mutes only the menu music, and an SFX toggle mutes every effect source, the crowd
 * loop among them.
 */
using UnityEngine;

/// <summary>
/// The game's sound sources; mutes the music or the effects on GameOptions.Music and
/// GameOptions.SFX.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioSource menuMusic;
	public AudioSource buzzerSFX;
	public AudioSource whistleSFX;
	public AudioSource buttonClickSFX;
	public AudioSource largeCrowd;
	public AudioSource crowdCheerSFX;
	public AudioSource lockedSFX;
	public AudioSource countdownSFX;
	public AudioSource unequipSFX;
	public AudioSource equipSFX;
	public AudioSource unlockSFX;
	public AudioSource creditSFX;
	public AudioSource levelUpSFX;
	public AudioSource xpSFX;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed manager from
	/// receiving toggles.
	/// </summary>
	void OnEnable()
	{
		GameOptions.Music += ToggleMusic;
		GameOptions.SFX += ToggleSFX;
	}

	void OnDisable()
	{
		GameOptions.Music -= ToggleMusic;
		GameOptions.SFX -= ToggleSFX;
	}

	public void CrowdCheer()
	{
		crowdCheerSFX.Play();
	}

	void ToggleMusic(bool On)
	{
		menuMusic.mute = !On;
	}

	void ToggleSFX(bool On)
	{
		// A new source field stays unaffected by SFX toggles unless it is also added to this
		// array.
		foreach (AudioSource effect in new AudioSource[] { buzzerSFX, whistleSFX, buttonClickSFX, largeCrowd, crowdCheerSFX, lockedSFX, countdownSFX, unequipSFX, equipSFX, unlockSFX, creditSFX, levelUpSFX, xpSFX })
		{
			effect.mute = !On;
		}
	}
}
