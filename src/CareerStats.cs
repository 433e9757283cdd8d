/*
 * Fills the career screen's texts from saved totals whenever the object wakes or is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerStats : MonoBehaviour
{
    public GameManager gameManager;
    public Text pointsTotal;
    public Text shotsMade;
    public Text shotsAttempted;
    public Text shotPercentage;
    public Text record;


    private void OnEnable()
    {
        updateStats();
    }

    private void Awake()
    {
        updateStats();
    }

    /// <summary>
    /// A text whose key was never saved keeps its current value, except the record, which falls
    /// back to 0 wins and 0 losses.
    /// </summary>
    private void updateStats()
    {
        if (PlayerPrefs.HasKey("pointsTotal")) { pointsTotal.text = PlayerPrefs.GetInt("pointsTotal").ToString(); }
        if (PlayerPrefs.HasKey("careerShotsMade")) { shotsMade.text = PlayerPrefs.GetFloat("careerShotsMade").ToString(); }
        if (PlayerPrefs.HasKey("careerShotAttempts")) { shotsAttempted.text = PlayerPrefs.GetFloat("careerShotAttempts").ToString(); }
        // Guarded against zero, since a missing key reads as 0; for example, 45 made of 60
        // attempts shows 75.0.
        if (PlayerPrefs.GetFloat("careerShotAttempts") != 0)
        {
            shotPercentage.text = (PlayerPrefs.GetFloat("careerShotsMade") / PlayerPrefs.GetFloat("careerShotAttempts") * 100).ToString("F1");
        }
        if (PlayerPrefs.HasKey("careerWins")) { record.text = PlayerPrefs.GetInt("careerWins").ToString() + " W - "; }
        else { record.text = "0 W - "; }
        if (PlayerPrefs.HasKey("careerLosses")) { record.text += PlayerPrefs.GetInt("careerLosses").ToString() + " L"; }
        else { record.text += "0 L"; }
    }
}
