using UnityEngine;

/// <summary>
/// The edit screen's front leg accessory button.
/// </summary>
public class FrLegAccManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
