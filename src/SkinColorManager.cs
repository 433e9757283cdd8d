using UnityEngine;

/// <summary>
/// The edit screen's skin colour button.
/// </summary>
public class SkinColorManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
