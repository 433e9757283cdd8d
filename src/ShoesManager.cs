using UnityEngine;

/// <summary>
/// The edit screen's shoes button.
/// </summary>
public class ShoesManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
