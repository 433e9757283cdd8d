using UnityEngine;

/// <summary>
/// The edit screen's back leg accessory button.
/// </summary>
public class BkLegAccManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
