/*
 * Shows each name sent by EditPlayerName's UpdateName event in a Text, ignoring names that arrive
 * while this object is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePlayerName : MonoBehaviour
{
    public Text playerName;

    void OnEnable()
    {
        EditPlayerName.UpdateName += updatePlayerName;
    }

    void OnDisable()
    {
        EditPlayerName.UpdateName -= updatePlayerName;
    }

    void updatePlayerName(string name) 
    {
        if (gameObject.activeSelf){
            playerName.text = name;
        }
    }
}
