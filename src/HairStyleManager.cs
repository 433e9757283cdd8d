using UnityEngine;

/// <summary>
/// The edit screen's hair style button.
/// </summary>
public class HairStyleManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
