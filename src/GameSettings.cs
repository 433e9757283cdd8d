/*
 * Keeps exactly one of six game-mode objects visible at a time and switches to another whenever
 * Menu raises that mode's event. The subscriptions only exist between OnEnable and OnDisable, so
 * switching happens only while this component is enabled.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public GameObject       streakMode;
    public GameObject       timedMode;
    public GameObject       trickShotMode;
    public GameObject       practiceMode;
    public GameObject       knockoutMode;
    public GameObject       horseMode;

    void OnEnable()
    {
        Menu.Streak += new Menu.GameModes(streak);
        Menu.Timed += new Menu.GameModes(timed);
        Menu.TrickShot += new Menu.GameModes(trickShot);
        Menu.Practice += new Menu.GameModes(practice);
        Menu.Knockout += new Menu.GameModes(knockout);
        Menu.Horse += new Menu.GameModes(horse);
    }

    /// <summary>
    /// Removing with a freshly created delegate works because delegates compare equal when they
    /// wrap the same method on the same instance. This list must match OnEnable, or a handler would
    /// outlive the object.
    /// </summary>
    void OnDisable()
    {
        Menu.Streak -= new Menu.GameModes(streak);
        Menu.Timed -= new Menu.GameModes(timed);
        Menu.TrickShot -= new Menu.GameModes(trickShot);
        Menu.Practice -= new Menu.GameModes(practice);
        Menu.Knockout -= new Menu.GameModes(knockout);
        Menu.Horse -= new Menu.GameModes(horse);
    }

    /// <summary>
    /// Each handler turns its own mode on and the other five off. A new mode needs its object added
    /// to every handler, or two modes could end up visible together.
    /// </summary>
    void streak()
    {
        streakMode.SetActive(true);
        timedMode.SetActive(false);
        trickShotMode.SetActive(false);
        practiceMode.SetActive(false);
        knockoutMode.SetActive(false);
        horseMode.SetActive(false);
    }

    void timed()
    {
        timedMode.SetActive(true);
        streakMode.SetActive(false);
        trickShotMode.SetActive(false);
        practiceMode.SetActive(false);
        knockoutMode.SetActive(false);
        horseMode.SetActive(false);
    }

    void trickShot()
    {
        trickShotMode.SetActive(true);
        streakMode.SetActive(false);
        timedMode.SetActive(false);
        practiceMode.SetActive(false);
        knockoutMode.SetActive(false);
        horseMode.SetActive(false);
    }

    void practice()
    {
        practiceMode.SetActive(true);
        streakMode.SetActive(false);
        timedMode.SetActive(false);
        trickShotMode.SetActive(false);
        knockoutMode.SetActive(false);
        horseMode.SetActive(false);
    }

    void knockout()
    {
        knockoutMode.SetActive(true);
        streakMode.SetActive(false);
        timedMode.SetActive(false);
        trickShotMode.SetActive(false);
        practiceMode.SetActive(false);
        horseMode.SetActive(false);
    }

    void horse()
    {
        horseMode.SetActive(true);
        streakMode.SetActive(false);
        timedMode.SetActive(false);
        trickShotMode.SetActive(false);
        practiceMode.SetActive(false);
        knockoutMode.SetActive(false);
    }
}
