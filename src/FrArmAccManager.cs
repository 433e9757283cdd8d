using UnityEngine;

/// <summary>
/// The edit screen's front arm accessory button.
/// </summary>
public class FrArmAccManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
