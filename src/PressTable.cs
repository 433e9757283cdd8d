/*
 * Toggles a light and a sign object from static game events: clock expiry shows the light; reset,
 * next quarter and card unlocking hide it; start and unpause show the sign; quit, pause and card
 * unlocking hide it. Start hides both at the outset.
 */
using UnityEngine;

public class PressTable : MonoBehaviour
{
	public GameObject tableLight;
	public GameObject tableSign;

	private void OnEnable ()
	{
		Clock.clockHasExpired += enableLight;

		GameManager.ResetGame += disableLight;
		GameManager.NextQuarter += disableLight;
		GameManager.StartGame += enableSign;
		GameManager.QuitGame += disableSign;
		GameManager.UnlockCards += disableSign;
		GameManager.UnlockCards += disableLight;
		GameManager.Paused += disableSign;
		GameManager.Unpaused += enableSign;
	}

	/// <summary>
	/// Mirrors OnEnable handler for handler, so the static events stop calling a disabled or
	/// destroyed table.
	/// </summary>
	private void OnDisable ()
	{
		Clock.clockHasExpired -= enableLight;

		GameManager.ResetGame -= disableLight;
		GameManager.NextQuarter -= disableLight;
		GameManager.StartGame -= enableSign;
		GameManager.QuitGame -= disableSign;
		GameManager.UnlockCards -= disableSign;
		GameManager.UnlockCards -= disableLight;
		GameManager.Paused -= disableSign;
		GameManager.Unpaused -= enableSign;
	}

	// Use this for initialization
	private void Start ()
	{
		tableLight.SetActive (false);
		tableSign.SetActive (false);
	}

	private void enableLight ()
	{
		tableLight.SetActive (true);
	}

	private void disableLight ()
	{
		tableLight.SetActive (false);
	}

	private void enableSign ()
	{
		tableSign.SetActive (true);
	}

	private void disableSign ()
	{
		tableSign.SetActive (false);
	}
}
