using UnityEngine;

/// <summary>
/// The edit screen's head accessory button.
/// </summary>
public class HeadAccManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
