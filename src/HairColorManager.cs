using UnityEngine;

/// <summary>
/// The edit screen's hair colour button.
/// </summary>
public class HairColorManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
