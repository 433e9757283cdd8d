using UnityEngine;

/// <summary>
/// The CPU's answer to a HORSE challenge, written to the commentary text.
/// </summary>
public class Commentary : MonoBehaviour
{
	public GameManager gameManager;

	public void proveShot()
	{
		gameManager.commentaryText.text = "PROVE IT!";
	}

	public void retryShot()
	{
		gameManager.commentaryText.text = "RETRY!";
	}
}
