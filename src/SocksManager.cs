using UnityEngine;

/// <summary>
/// The edit screen's socks button.
/// </summary>
public class SocksManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
