using UnityEngine;

/// <summary>
/// The edit screen's uniform button.
/// </summary>
public class UniformManager : MonoBehaviour
{
	public delegate void ClickAction();
	public static event ClickAction OnClicked;

	public void buttonClicked()
	{
		OnClicked();
	}
}
