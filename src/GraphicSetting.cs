/*
 * Shows or hides the extra graphic detail object whenever GameOptions raises Graphics: true hides
 * it and false shows it.
 */
using UnityEngine;

public class GraphicSetting : MonoBehaviour
{
    public GameObject       graphicDetail;
    public GameObject       arenaRing;

    void OnEnable()
    {
        GameOptions.Graphics += new GameOptions.Options(ToggleGraphics);
    }

    void OnDisable()
    {
        GameOptions.Graphics -= new GameOptions.Options(ToggleGraphics);        
    }

    void ToggleGraphics(bool On)
    {
        if (On)
        {
            graphicDetail.SetActive(false);
        }
        else
        {
            graphicDetail.SetActive(true);
        }
    }
}
