/*
 * Drives one shop card: it shows the card's front sprite once its item is unlocked, fills the
 * shared CardShop labels and buttons when the card is picked, and later unlocks, equips or
 * unequips the item when the shop button calls back into it. Selection lives on the CardShop
 * (cardSelected, cardObject, lastSelected), so selectItem must run before unlockItems or
 * purchaseIAP can act on this card. Credit checks, unlocks, equip changes, purchases and
 * achievements leave through static events handled elsewhere, while the static cardSelected and
 * updateSprite events let every enabled card react when one card changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CardObject : MonoBehaviour
{
    public AudioManager audioManager;
    public CardShop cardShop;
	public Image cardImage;
	public Sprite cardFront;
    public SaveObject saveObject;
	public GameObject cardOutline;
    /// <summary>
    /// Marks a card bought with real money; consumable then chooses between the repeatable credit
    /// purchase and the one-time unlock.
    /// </summary>
    public bool IAP;
    /// <summary>
    /// Uniform cards read their unlock from the ObscuredPrefs key "&lt;name&gt; Unlocked" instead
    /// of a SaveObject lock, and count as equipped only if "UniformEquipped" holds their name.
    /// </summary>
    public bool uniform;
    public bool consumable;
    /// <summary>
    /// Credits handed to the unlockObject handler; selectItem writes price text only for 1 and
    /// above, so at 0 the label keeps its previous text.
    /// </summary>
    [SerializeField] ObscuredInt itemCost = 0;
    /// <summary>
    /// Index 0 supplies the sprite check, the equip names and the parent name, so the list needs at
    /// least one entry; only a plain item unlock walks the whole list.
    /// </summary>
    public List<SaveObject> itemsToUnlock = new List<SaveObject>();

    /// <summary>
    /// The handler decides whether cost can be paid, and its true result lets the unlock go ahead;
    /// it is invoked without a null check, so a listener must be attached before a locked card is
    /// used.
    /// </summary>
    public delegate bool CreditCheck(int cost);
    public static event CreditCheck unlockObject;

    public delegate void ItemUnlocked(string parentName);
    public static event ItemUnlocked itemUnlocked;

    public delegate void CardEvent();
    public static event CardEvent cardSelected;
    public static event CardEvent updateSprite;

    public delegate void CardFunctions(string itemName, string itemParent, bool isIAP);
    public static event CardFunctions EquipItem;
    public static event CardFunctions UnequipItem;

    public delegate void IAPTransaction(string IAP);
    public static event IAPTransaction PurchaseIAP;

    public delegate void Achievement(string achievementID);
    public static event Achievement unlockAchievement;

    /// <summary>
    /// Joins the shared card events and the purchase notice, so this card redraws when another card
    /// is chosen or anything is bought.
    /// </summary>
    private void OnEnable()
    {
        cardSelected += CardSelected;
        updateSprite += UpdateSprite;
        UnityIAP.PurchaseComplete += purchaseComplete;
    }

    private void OnDisable()
    {
        cardSelected -= CardSelected;
        updateSprite -= UpdateSprite;
        UnityIAP.PurchaseComplete -= purchaseComplete;
        cardOutline.SetActive(false);
    }

    private void Awake()
    {
        // Re-highlights the card when the shop's stored selection equals this GameObject's name;
        // two cards with one name would both match.
        if (cardShop.cardSelected == gameObject.name) { cardOutline.SetActive(true); }
    }

    private void Start()
    {
        UpdateSprite();
    }

    /// <summary>
    /// Only ever turns the card face up and never back. IAP non-consumables and plain items check
    /// their first item's lock, and uniforms check their prefs key; a consumable card that is not a
    /// uniform keeps its back.
    /// </summary>
    private void UpdateSprite()
    {
        if (IAP && !consumable)
        {
            if (!itemsToUnlock[0].objectLocked)
            {
                cardImage.sprite = cardFront;
            }
        }
        else if (uniform)
        {
            if (ObscuredPrefs.GetInt(gameObject.name + " Unlocked") == 1)
            {
                cardImage.sprite = cardFront;
            }
        }
        else if (!consumable)
        {
            if (!itemsToUnlock[0].objectLocked)
            {
                cardImage.sprite = cardFront;
            }
        }
    }

	/// <summary>
	/// Makes this card the shop's current one and rewrites the shared texts and buttons for its
	/// state: a buy button for IAP not yet owned, a price for locked cards, and equip or unequip
	/// text for owned ones.
	/// </summary>
	public void selectItem()
    {
        cardShop.cardSelected = gameObject.name;

        // Raised after the name is stored, because each card's CardSelected compares against that
        // name to drop its own outline.
        cardSelected();
        cardOutline.SetActive(true);
        cardShop.equipNowButton.SetActive(true);

        // Lets CardShop.itemAction and IAPAction route the shop buttons back to this card.
        cardShop.cardObject = gameObject.GetComponent<CardObject>();

        if (IAP)
        {
            if (consumable)
            {
                cardShop.buyIAPButton.SetActive(true);
                cardShop.equipNowButton.SetActive(false);

                cardShop.shopButtonText.text = "PURCHASE IAP";
                cardShop.creditText.text = "BUY  FOR  $0.99\nGAIN  10  CREDITS  INSTANTLY!";
                cardShop.IAPText.text = gameObject.name.ToUpper();
            }
            else if (saveObject.objectLocked)
            {
                cardShop.buyIAPButton.SetActive(true);
                cardShop.equipNowButton.SetActive(false);

                cardShop.shopButtonText.text = "UNLOCK IAP";
                cardShop.creditText.text = "BUY  FOR  $0.99\nUNLOCK  ALL  TEAMS  AND  GAIN  XP  FASTER!";
                cardShop.IAPText.text = gameObject.name.ToUpper();
            }
            else
            {
                cardShop.buyIAPButton.SetActive(false);
                cardShop.equipNowButton.SetActive(true);

                if (isItemEquipped()) { cardShop.shopButtonText.text = "UNEQUIP ITEM"; }
                else { cardShop.shopButtonText.text = "EQUIP ITEM"; }

                cardShop.creditText.text = gameObject.name.ToUpper();
                cardShop.IAPText.text = string.Empty;
            }
        }
        else
        {
            if (uniform)
            {
                if (ObscuredPrefs.GetInt(gameObject.name + " Unlocked") != 1)
                {
                    cardShop.shopButtonText.text = "UNLOCK UNIFORM";

                    if (cardShop.cardObject.itemCost == 1) { cardShop.creditText.text = "1  CREDIT  TO  UNLOCK"; }
                    else if (cardShop.cardObject.itemCost > 1) { cardShop.creditText.text = cardShop.cardObject.itemCost.ToString() + "  CREDITS  TO  UNLOCK"; }
                }
                else
                {
                    if (isItemEquipped()) { cardShop.shopButtonText.text = "UNEQUIP UNIFORM"; }
                    else { cardShop.shopButtonText.text = "EQUIP UNIFORM"; }

                    cardShop.creditText.text = gameObject.name.ToUpper();
                }
            }
            else if (saveObject.objectLocked)
            {
                cardShop.shopButtonText.text = "UNLOCK ITEM";

                if (cardShop.cardObject.itemCost == 1) { cardShop.creditText.text = "1  CREDIT  TO  UNLOCK"; }
                else if (cardShop.cardObject.itemCost > 1) { cardShop.creditText.text = cardShop.cardObject.itemCost.ToString() + "  CREDITS  TO  UNLOCK"; }
            }
            else
            {
                if (isItemEquipped()) { cardShop.shopButtonText.text = "UNEQUIP ITEM"; }
                else { cardShop.shopButtonText.text = "EQUIP ITEM"; }

                cardShop.creditText.text = gameObject.name.ToUpper();
            }
                
            // Set for non-IAP cards only; an IAP selection leaves the previous values in place.
            cardShop.lastSelected = itemsToUnlock[0].name;
            cardShop.lastSelectedParent = itemsToUnlock[0].transform.parent.name;

            cardShop.buyIAPButton.SetActive(false);
            cardShop.IAPText.text = string.Empty;
        }

        audioManager.buttonClickSFX.Play();
	}

    /// <summary>
    /// Handles the static cardSelected event: every enabled card except the chosen one hides its
    /// outline.
    /// </summary>
    private void CardSelected()
    {
        if (cardShop.cardSelected != gameObject.name) { cardOutline.SetActive(false); }
    }

    /// <summary>
    /// Handles the shop's main button for the selected card. Owned cards toggle between EquipItem
    /// and UnequipItem. Locked cards ask unlockObject for itemCost credits, and because of
    /// &amp;&amp; it is asked only while the card is still locked. After a successful non-IAP
    /// unlock the method redraws every card and raises the shop count. A branch's final else means
    /// the card is locked and the credit check failed, so the button hides and the locked sound
    /// plays.
    /// </summary>
    public void unlockItems()
    {
        if (this != null)
        {
            if (IAP && !consumable)
            {
                if (saveObject.objectLocked && unlockObject(itemCost))
                {

                }
                else if (!saveObject.objectLocked) // Unequip or equip item
                {
                    if (isItemEquipped())
                    {
                        UnequipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                        cardShop.creditText.text = gameObject.name.ToUpper() + "  UNEQUIPPED";
                        cardShop.shopButtonText.text = "EQUIP ITEM";
                        audioManager.unequipSFX.Play();
                    }
                    else
                    {
                        EquipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                        cardShop.creditText.text = gameObject.name.ToUpper() + "  EQUIPPED!";
                        cardShop.shopButtonText.text = "UNEQUIP ITEM";
                        audioManager.equipSFX.Play();
                    }
                }
                else
                {
                    cardShop.equipNowButton.SetActive(false);
                    audioManager.lockedSFX.Play();
                }
            }
            else if (uniform)
            {
                if (ObscuredPrefs.GetInt(gameObject.name + " Unlocked") != 1 && unlockObject(itemCost)) // Unlock uniform
                {
                    // The first item is unlocked too if it was still locked, and itemUnlocked
                    // reports its parent's name.
                    if (saveObject.objectLocked)
                    {
                        itemsToUnlock[0].GetComponent<SaveObject>().UnlockObject();
                        itemUnlocked(itemsToUnlock[0].transform.parent.name);
                    }

                    itemsToUnlock[0].GetComponent<Uniform>().unlockUniform(gameObject.name);
                    // Redraws every enabled card, this one included, through the static event.
                    updateSprite();

                    cardShop.creditText.text = "NEW  UNIFORM  UNLOCKED!";
                    cardShop.shopButtonText.text = "EQUIP UNIFORM";
                    // The count is raised in place here; CardsUnlocked recounts it from saved
                    // state the next time it is enabled.
                    cardShop.cardsUnlocked += 1;
                    cardShop.totalCardsText.text = cardShop.cardsUnlocked.ToString() + "/" + cardShop.totalCards.ToString() + "  CARDS  UNLOCKED";

                    // Raised on every unlock once the count reaches 10, so counts of 10, 11 and 12
                    // each raise it.
                    if (cardShop.cardsUnlocked >= 10) { unlockAchievement("ACHIEVEMENT_ID_TEN_CARDS"); }
                    if (cardShop.cardsUnlocked == cardShop.totalCards)
                    {
                        cardShop.creditText.text = "ALL  ITEMS  HAVE  BEEN  UNLOCKED!";
                        unlockAchievement("ACHIEVEMENT_ID_ALL_CARDS");
                    }

                    audioManager.unlockSFX.Play();
                    audioManager.CrowdCheer();
                }
                else if (ObscuredPrefs.GetInt(gameObject.name + " Unlocked") == 1) // Unequip or equip uniform
                {
                    if (isItemEquipped())
                    {
                        UnequipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                        cardShop.creditText.text = "UNIFORM  UNEQUIPPED";
                        cardShop.shopButtonText.text = "EQUIP UNIFORM";
                        // Deleting this key makes isItemEquipped false for every uniform card,
                        // since it compares the stored name with the card's name.
                        ObscuredPrefs.DeleteKey("UniformEquipped");
                        audioManager.unequipSFX.Play();
                    }
                    else
                    {
                        EquipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                        itemsToUnlock[0].GetComponent<Uniform>().equipUniform(gameObject.name);
                        cardShop.creditText.text = "UNIFORM  EQUIPPED!";
                        cardShop.shopButtonText.text = "UNEQUIP UNIFORM";
                        audioManager.equipSFX.Play();
                    }
                }
                else
                {
                    cardShop.equipNowButton.SetActive(false);
                    audioManager.lockedSFX.Play();
                }
            }
            else if (saveObject.objectLocked && unlockObject(itemCost)) // Unlock items if purchased
            {
                // Only plain items unlock the whole list; the uniform path unlocks index 0 alone.
                for (int i = 0; i < itemsToUnlock.Count; i++)
                {
                    itemsToUnlock[i].GetComponent<SaveObject>().UnlockObject();
                }

                itemUnlocked(itemsToUnlock[0].transform.parent.name);
                updateSprite();

                cardShop.creditText.text = "NEW  ITEM  UNLOCKED!";
                cardShop.shopButtonText.text = "EQUIP ITEM";
                cardShop.cardsUnlocked += 1;
                cardShop.totalCardsText.text = cardShop.cardsUnlocked.ToString() + "/" + cardShop.totalCards.ToString() + "  CARDS  UNLOCKED";

                if (cardShop.cardsUnlocked >= 10) { unlockAchievement("ACHIEVEMENT_ID_TEN_CARDS"); }
                if (cardShop.cardsUnlocked == cardShop.totalCards)
                {
                    cardShop.creditText.text = "ALL  ITEMS  HAVE  BEEN  UNLOCKED!";
                    unlockAchievement("ACHIEVEMENT_ID_ALL_CARDS");
                }

                audioManager.unlockSFX.Play();
                audioManager.CrowdCheer();
            }
            else if (!saveObject.objectLocked) // Unequip or equip item
            {
                if (isItemEquipped())
                {
                    UnequipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                    cardShop.creditText.text = "ITEM  UNEQUIPPED";
                    cardShop.shopButtonText.text = "EQUIP ITEM";
                    audioManager.unequipSFX.Play();
                }
                else
                {
                    EquipItem(itemsToUnlock[0].name, itemsToUnlock[0].transform.parent.name, IAP);
                    cardShop.creditText.text = "ITEM  EQUIPPED!";
                    cardShop.shopButtonText.text = "UNEQUIP ITEM";
                    audioManager.equipSFX.Play();
                }
            }
            else
            {
                cardShop.equipNowButton.SetActive(false);
                audioManager.lockedSFX.Play();
            }
        }
    }

    /// <summary>
    /// Answers from saved keys: IAP cards when ObscuredPrefs holds 1 under saveObject's key, plain
    /// items when any PlayerPrefs key of that name exists, and uniforms when that key exists and
    /// "UniformEquipped" equals this card's name.
    /// </summary>
    private bool isItemEquipped()
    {
        if (IAP)
        {
            if (ObscuredPrefs.GetInt(saveObject.objectKey) == 1)
            {
                return true;
            }
            else { return false; }
        }
        else
        {
            if (uniform)
            {
                if ((PlayerPrefs.HasKey(saveObject.objectKey)) && (ObscuredPrefs.GetString("UniformEquipped") == gameObject.name))
                {
                    return true;
                }
                else { return false; }
            }
            else
            {
                if (PlayerPrefs.HasKey(saveObject.objectKey))
                {
                    return true;
                }
                else { return false; }
            }
        }
    }

    /// <summary>
    /// Starts a store purchase only when the selected name matches one of the two product cards;
    /// any other selection, or an owned non-consumable, sends nothing.
    /// </summary>
    public void purchaseIAP()
    {
        if (IAP)
        {
            if (consumable)
            {
                if (cardShop.cardSelected == "10 CREDITS") { PurchaseIAP("10CREDITS"); }
            }
            else if (saveObject.objectLocked)
            {
                if (cardShop.cardSelected == "MONEYBALL") { PurchaseIAP("MONEYBALL"); }
            }
        }
    }

    /// <summary>
    /// Any completed product, whatever its id, redraws every enabled card.
    /// </summary>
    private void purchaseComplete(string product)
    {
        updateSprite();
    }
}
