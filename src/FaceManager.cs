using UnityEngine;

/// <summary>
/// The edit screen's face button.
/// </summary>
public class FaceManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
