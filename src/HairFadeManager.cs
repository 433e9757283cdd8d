using UnityEngine;

/// <summary>
/// The edit screen's hair fade button.
/// </summary>
public class HairFadeManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
