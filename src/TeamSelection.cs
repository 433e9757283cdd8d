/*
 * Lets the player step through the Teams list. Each step saves the 1-based choice as P2Team, shows
 * the name on player 1's or player 2's label, and raises ResetTeam. Cycling then stays locked
 * until EditPlayer has reported resetComplete twelve times. At that point ReloadItems and
 * UpdateTeam fire and the new team's away uniform controller is loaded from Resources; only after
 * that can the team change again. The current team's name is stored as the teamName GameObject's
 * name, which also forms the resource path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamSelection : MonoBehaviour
{
    public ShootBasketball player;
    public AudioManager audioManager;
    public Animator awayUniform;
    public Animator homeUniform;
    public GameObject teamName;
    public Text team1Name;
    public Text team2Name;

    public List<string> Teams = new List<string>();

    /// <summary>
    /// Starting value when no team is saved; in that case Awake keeps the teamName object's
    /// existing name for the uniform path.
    /// </summary>
    int teamNumber = 25;
    int teamAmount;

    [HideInInspector]
    public int itemsLoaded;

    bool canCycle = true;

    private RuntimeAnimatorController uniformInstance;

    public delegate void CycleTeam();

    public static event CycleTeam ResetTeam;
    public static event CycleTeam ReloadItems;
    public static event CycleTeam UpdateTeam;

    void OnEnable()
    {
        EditPlayer.resetComplete += loadTeam;
    }

    void OnDisable()
    {
        EditPlayer.resetComplete -= loadTeam;
    }

    void Awake()
    {
        if (PlayerPrefs.HasKey("P2Team"))
        {
            teamNumber = PlayerPrefs.GetInt("P2Team");
            teamName.name = Teams[teamNumber - 1];
        }

        // For a team named X the path is Uniforms/X Away; the controller is cloned, so the clone
        // can be destroyed later on its own.
        uniformInstance = (RuntimeAnimatorController)Instantiate(Resources.Load("Uniforms/" + teamName.name + " Away"));
        awayUniform.runtimeAnimatorController = uniformInstance;
    }

    public void cycleForward()
    {
        audioManager.buttonClickSFX.Play();

        if (canCycle) 
        {
            // Wraps from the last team to the first; cycleBackward wraps from the first team to
            // Teams.Count.
            if (teamNumber == Teams.Count) { teamNumber = 1; } 
            else               { teamNumber++; }

            teamName.name = Teams[teamNumber - 1];
        
            PlayerPrefs.SetInt("P2Team", teamNumber);

            if (player.player == 1)
            {
                team1Name.text = teamName.name;
            }
            else
            {
                team2Name.text = teamName.name;
            }

            ResetTeam();

            // Stays false until LoadNewUniform finishes, so clicks or swipes before then only play
            // the click sound.
            canCycle = false;
        }
    }

    public void cycleBackward()
    {
        audioManager.buttonClickSFX.Play();

        if (canCycle) 
        {
            if (teamNumber == 1) { teamNumber = Teams.Count; } 
            else                 { teamNumber--; }

            teamName.name = Teams[teamNumber - 1];

            PlayerPrefs.SetInt("P2Team", teamNumber);

            if (player.player == 1)
            {
                team1Name.text = teamName.name;
            }
            else
            {
                team2Name.text = teamName.name;
            }
            
            ResetTeam();

            canCycle = false;
        }
    }

    void loadTeam()
    {
        itemsLoaded++;
        // Twelve resetComplete calls count as one full reload, after which the counter restarts
        // from zero.
        if (itemsLoaded == 12)
        {
            itemsLoaded = 0;

            ReloadItems();
            UpdateTeam();
            StartCoroutine(LoadNewUniform());
        }
    }

    IEnumerator LoadNewUniform()
    {
        teamName.SetActive(false);
        // The old clone is destroyed and unused assets are unloaded before the next uniform is
        // created.
        Destroy(uniformInstance);
        yield return Resources.UnloadUnusedAssets();

        uniformInstance = (RuntimeAnimatorController)Instantiate(Resources.Load("Uniforms/" + teamName.name + " Away"));
        awayUniform.runtimeAnimatorController = uniformInstance;
        teamName.SetActive(true);
        
        canCycle = true;
    }
}
