/*
 * Holds the shop screen's shared state and widgets that CardObject writes into, and forwards the
 * two shop buttons to whichever card was selected last. While enabled it listens for UnityIAP
 * purchase results and updates the labels after a purchase or a failure. It also slides a
 * four-part IAP panel in and out. Closing the shop clears the stored selection and hides both
 * action buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardShop : MonoBehaviour
{
    public AudioManager audioManager;
    public GameObject equipNowButton;
    public GameObject buyIAPButton;
    public GameObject restoreIAPButton;
    [HideInInspector] public string lastSelected;
    [HideInInspector] public string lastSelectedParent;
    /// <summary>
    /// Selection is stored by GameObject name and cleared on disable, so a reopened shop starts
    /// with no card chosen.
    /// </summary>
    [HideInInspector] public string cardSelected;
    public Text shopButtonText;
    /// <summary>
    /// Set by CardObject.selectItem; itemAction and IAPAction call into it with no null check, and
    /// both buttons start hidden until selectItem shows one.
    /// </summary>
    [HideInInspector] public CardObject cardObject;
    public Text creditText;
    public Text totalCardsText;
    public Text IAPText;
    /// <summary>
    /// Filled by CardsUnlocked when it is enabled and raised by CardObject on each unlock.
    /// </summary>
    [HideInInspector] public int cardsUnlocked;
    [HideInInspector] public int totalCards;
    /// <summary>
    /// Indexed 0 to 3 directly, so the list needs at least four animators.
    /// </summary>
    public List<Animator> IAPWindow = new List<Animator>();
    public Image IAPToggle;
    public Sprite IAPHide;
    public Sprite IAPShow;
    private bool IAPHidden;

    private void OnEnable()
    {
        UnityIAP.PurchaseComplete += purchaseComplete;
        UnityIAP.PurchaseFailed += purchaseFailed;

        // Uses the counts from the last CardsUnlocked pass; with both at 0 the equip prompt shows.
        if (cardsUnlocked == totalCards) { creditText.text = "CHOOSE  ANY  ITEM  TO  EQUIP!"; }
        else { creditText.text = "CHOOSE  ANY  CARD  TO  UNLOCK!"; }

        IAPText.text = string.Empty;

        // The slide-in replays only while the panel is shown; IAPHidden survives disable, so a
        // hidden panel stays hidden on reopening.
        if (!IAPHidden)
        {
            IAPWindow[0].Play("title_transition_left");
            IAPWindow[1].Play("title_transition_left");
            IAPWindow[2].Play("title_transition_left");
            IAPWindow[3].Play("title_transition_left");
        }
    }

    private void OnDisable()
    {
        UnityIAP.PurchaseComplete -= purchaseComplete;
        UnityIAP.PurchaseFailed -= purchaseFailed;

        cardSelected = string.Empty;
        lastSelected = string.Empty;
        lastSelectedParent = string.Empty;

        equipNowButton.SetActive(false);
        buyIAPButton.SetActive(false);
    }

    private void Start()
    {
        equipNowButton.SetActive(false);
        buyIAPButton.SetActive(false);

        if (PlayerPrefs.HasKey("purchasesRestored")) { restoreIAPButton.SetActive(false); }
        restoreIAPButton.SetActive(false);
    }

    public void itemAction()
    {
        cardObject.unlockItems();
    }

    public void IAPAction()
    {
        cardObject.purchaseIAP();
    }

    /// <summary>
    /// Only the non-consumable product switches the UI to its equip state, while every product
    /// plays the cheer.
    /// </summary>
    private void purchaseComplete(string product)
    {
        if (product == "MONEYBALL")
        {
            creditText.text = product + "  PURCHASED!";
            IAPText.text = string.Empty;
            shopButtonText.text = "EQUIP ITEM";
            equipNowButton.SetActive(true);
            buyIAPButton.SetActive(false);
            audioManager.unlockSFX.Play();
        }

        audioManager.CrowdCheer();
    }

    /// <summary>
    /// Shows the store's failure reason in capitals where the price text was.
    /// </summary>
    private void purchaseFailed(string reason)
    {
        creditText.text = reason.ToUpper();
        audioManager.lockedSFX.Play();
    }

    /// <summary>
    /// Flips the panel and swaps the toggle icon. Hiding it also withdraws the buy button and, when
    /// the current card sits under an object named "IAP" two levels up, hides that card's equip
    /// button, text and outline.
    /// </summary>
    public void toggleIAP()
    {
        audioManager.buttonClickSFX.Play();

        if (IAPHidden)
        {
            IAPWindow[0].Play("UI_show_window_right");
            IAPWindow[1].Play("UI_show_window_right");
            IAPWindow[2].Play("UI_show_window_right");
            IAPWindow[3].Play("UI_show_window_right");
            IAPToggle.overrideSprite = IAPHide;
            IAPHidden = false;
        }
        else
        {
            IAPWindow[0].Play("UI_hide_window_right");
            IAPWindow[1].Play("UI_hide_window_right");
            IAPWindow[2].Play("UI_hide_window_right");
            IAPWindow[3].Play("UI_hide_window_right");
            buyIAPButton.SetActive(false);
            IAPText.text = string.Empty;
            IAPToggle.overrideSprite = IAPShow;

            if (cardObject != null)
            {
                if (cardObject.transform.parent.parent.name == "IAP")
                {
                    equipNowButton.SetActive(false);
                    creditText.text = string.Empty;
                    cardObject.GetComponent<CardObject>().cardOutline.SetActive(false);
                }
            }

            IAPHidden = true;
        }
    }
}
