using UnityEngine;

/// <summary>
/// The edit screen's facial hair button.
/// </summary>
public class FacialHairManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
