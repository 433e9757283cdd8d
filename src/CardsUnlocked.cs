/*
 * Recounts, each time it is enabled, how many shop cards exist and how many are unlocked, and
 * writes both numbers into the CardShop and its label.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CardsUnlocked : MonoBehaviour
{
    public CardShop cardShop;

    private void OnEnable()
    {
        countCards();
    }

    /// <summary>
    /// Only inactive children are counted. Uniforms count as unlocked from their prefs value, and
    /// other cards from their first item's lock; for example, five inactive children with two
    /// unlocked give "2/5 CARDS UNLOCKED".
    /// </summary>
    private void countCards()
    {
        cardShop.totalCards = 0;
        cardShop.cardsUnlocked = 0;

        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
            {
                cardShop.totalCards++;

                if (child.gameObject.GetComponent<CardObject>().uniform) {
                    if (ObscuredPrefs.GetInt(child.name + " Unlocked") == 1)
                    {
                        cardShop.cardsUnlocked += 1;
                    }
                }
                else
                {
                    if (!child.gameObject.GetComponent<CardObject>().itemsToUnlock[0].GetComponent<SaveObject>().objectLocked)
                    {
                        cardShop.cardsUnlocked += 1;
                    }
                }
            }
        }

        cardShop.totalCardsText.text = cardShop.cardsUnlocked.ToString() + "/" + cardShop.totalCards.ToString() + "  CARDS  UNLOCKED";
    }
}
