using UnityEngine;

/// <summary>
/// The edit screen's back arm accessory button.
/// </summary>
public class BkArmAccManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
