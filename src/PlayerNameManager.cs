using UnityEngine;

/// <summary>
/// The edit screen's player name button.
/// </summary>
public class PlayerNameManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
