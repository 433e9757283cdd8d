/*
 * Runs one feature slot of the character editor. The object's children are alternative items, and
 * the slot keeps a list of the selectable ones plus the index of the one shown. Click events move
 * that index, show the new child and hide the old one, store a non-default choice as a flag of 1
 * under the child's SaveObject key, and raise this slot's event so labels show the index. Slots
 * under root "MyRival" leave out locked children and rebuild or switch items on card unlock, equip
 * and unequip; slots under root "P2" rebuild on team-selection events. Start builds the list, so
 * it must run before any cycling.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class EditPlayer : MonoBehaviour
{
	/// <summary>
	/// Selectable children in transform order. itemNumber indexes this list, not the raw child
	/// list, so skipped children do not count.
	/// </summary>
	private List<GameObject> Items = new List<GameObject>();
	private int itemNumber;
	/// <summary>
	/// Last valid index (Items.Count - 1), used for wrap-around.
	/// </summary>
	private int itemAmount;
	private bool foundActiveItem;
	/// <summary>
	/// True when the slot has a single selectable item; sent with accessory events.
	/// </summary>
	private bool isEmpty;
	private SaveObject itemKey;
	/// <summary>
	/// Index in Items that is shown when no child is visible, and the default choice that gets no
	/// saved flag.
	/// </summary>
	public int preset;

	public delegate void FeatureText(int number);
	public static event FeatureText UpdateFace;
	public static event FeatureText UpdateHair;
	public static event FeatureText UpdateHairFade;
	public static event FeatureText UpdateFacialHair;
	public static event FeatureText UpdateUniform;
	public static event FeatureText UpdateSocks;
	public static event FeatureText UpdateShoes;

	public delegate void FeatureColor(int number, bool empty);
	public static event FeatureColor UpdateHeadAcc;
	public static event FeatureColor UpdateBkArmAcc;
	public static event FeatureColor UpdateFrArmAcc;
	public static event FeatureColor UpdateBkLegAcc;
	public static event FeatureColor UpdateFrLegAcc;

	public delegate void ResetTeam();
	public static event ResetTeam resetComplete;

	void OnEnable()
	{
		FaceManager.OnClicked += cycleFace;
		HairStyleManager.OnClicked += cycleHairStyle;
		HairFadeManager.OnClicked += cycleHairFade;
		FacialHairManager.OnClicked += cycleFacialHair;
		HeadAccManager.OnClicked += cycleHeadAcc;
		UniformManager.OnClicked += cycleUniform;
		BkArmAccManager.OnClicked += cycleBkArmAcc;
		FrArmAccManager.OnClicked += cycleFrArmAcc;
		BkLegAccManager.OnClicked += cycleBkLegAcc;
		FrLegAccManager.OnClicked += cycleFrLegAcc;
		SocksManager.OnClicked += cycleSocks;
		ShoesManager.OnClicked += cycleShoes;
		GameManager.EditMyRivalFeatures += UpdateFeatureText;
		GameManager.EditPlayer1 += UpdateFeatureText;
		GameManager.EditPlayer2 += UpdateFeatureText;
		CardObject.itemUnlocked += addNewItem;
		CardObject.EquipItem += equipItem;
		CardObject.UnequipItem += unequipItem;
		UnityIAP.itemUnlocked += addNewItem;
		TeamSelection.ResetTeam += reactivateItems;
		TeamSelection.UpdateTeam += findActiveItem;
	}

	void OnDisable()
	{
		FaceManager.OnClicked -= cycleFace;
		HairStyleManager.OnClicked -= cycleHairStyle;
		HairFadeManager.OnClicked -= cycleHairFade;
		FacialHairManager.OnClicked -= cycleFacialHair;
		HeadAccManager.OnClicked -= cycleHeadAcc;
		UniformManager.OnClicked -= cycleUniform;
		BkArmAccManager.OnClicked -= cycleBkArmAcc;
		FrArmAccManager.OnClicked -= cycleFrArmAcc;
		BkLegAccManager.OnClicked -= cycleBkLegAcc;
		FrLegAccManager.OnClicked -= cycleFrLegAcc;
		SocksManager.OnClicked -= cycleSocks;
		ShoesManager.OnClicked -= cycleShoes;
		GameManager.EditMyRivalFeatures -= UpdateFeatureText;
		GameManager.EditPlayer1 -= UpdateFeatureText;
		GameManager.EditPlayer2 -= UpdateFeatureText;
		CardObject.itemUnlocked -= addNewItem;
		CardObject.EquipItem -= equipItem;
		CardObject.UnequipItem -= unequipItem;
		UnityIAP.itemUnlocked -= addNewItem;
		TeamSelection.ResetTeam -= reactivateItems;
		TeamSelection.UpdateTeam -= findActiveItem;
	}

	void Start()
	{
		// Counts hidden children before the first visible one, so itemNumber ends as that child's
		// index: hidden, hidden, visible gives 2. activeInHierarchy also reflects ancestors, so if
		// the slot is inactive at this point every child reads as hidden and the preset is used.
		foreach( Transform child in transform )
		{
			if (transform.root.name == "MyRival")
			{
				// Under MyRival, locked children are left out; other roots skip only ignored
				// children.
				if (child.GetComponent<SaveObject>().objectLocked == false && child.GetComponent<SaveObject>().ignoreObject == false)
				{
					Items.Add(child.gameObject);
					if (foundActiveItem == false && child.gameObject.activeInHierarchy == false)
					{
						itemNumber++;
					}
					else
					{
						foundActiveItem = true;
					}
				}
			}
			else
			{
				if (child.GetComponent<SaveObject>().ignoreObject == false)
				{
					Items.Add(child.gameObject);
					if (foundActiveItem == false && child.gameObject.activeInHierarchy == false)
					{
						itemNumber++;
					}
					else
					{
						foundActiveItem = true;
					}
				}
			}
		}

		if (foundActiveItem == false)
		{
			itemNumber = preset;
			Items[preset].SetActive(true);
		}

		itemAmount = Items.Count - 1;

		if (Items.Count == 1)
		{
			isEmpty = true;
		}
	}

	void cycleFace()
	{
		if (this.name == "Face")
		{
			cycleItem();
		}
	}

	void cycleHairStyle()
	{
		if (this.name == "Hair")
		{
			cycleItem();
		}
	}

	void cycleHairFade()
	{
		if (this.name == "HairFade")
		{
			cycleItem();
		}
	}

	void cycleFacialHair()
	{
		if (this.name == "FacialHair")
		{
			cycleItem();
		}
	}

	void cycleHeadAcc()
	{
		if (this.name == "HeadAcc")
		{
			cycleItem();
		}
	}

	void cycleUniform()
	{
		if (this.name == "Uniform")
		{
			cycleItem();
		}
	}

	void cycleBkArmAcc()
	{
		if (this.name == "BkArmAcc")
		{
			cycleItem();
		}
	}

	void cycleFrArmAcc()
	{
		if (this.name == "FrArmAcc")
		{
			cycleItem();
		}
	}

	void cycleBkLegAcc()
	{
		if (this.name == "BkLegAcc")
		{
			cycleItem();
		}
	}

	void cycleFrLegAcc()
	{
		if (this.name == "FrLegAcc")
		{
			cycleItem();
		}
	}

	void cycleSocks()
	{
		if (this.name == "Socks")
		{
			cycleItem();
		}
	}

	void cycleShoes()
	{
		if (this.name == "Shoes")
		{
			cycleItem();
		}
	}

	void cycleItem()
	{
		// Only a slot whose parent is active responds to a click.
		if (this.transform.parent.gameObject.activeSelf == true)
		{
			// The outgoing item's flag is removed before the index moves. The index then wraps:
			// with itemAmount 3, index 3 goes to 0 and index 1 goes to 2.
			deleteKey();
			Items[itemNumber].SetActive(false);
			if (itemNumber == itemAmount)
			{
				itemNumber = 0;
			}
			else
			{
				itemNumber++;
			}
			Items[itemNumber].SetActive(true);
			UpdateFeatureText();
			// Only a non-default choice gets a flag; landing back on the preset leaves none
			// stored.
			if (itemNumber != preset)
			{
				saveKey();
			}
			else
			{
				deleteKey();
			}
		}
	}

	void deleteKey()
	{
		// Acts on whatever itemNumber points at, so callers run it before changing the index to
		// clear the outgoing item.
		itemKey = Items[itemNumber].GetComponent<SaveObject>();
		if (PlayerPrefs.HasKey(itemKey.objectKey))
		{
			PlayerPrefs.DeleteKey(itemKey.objectKey);
		}
		// A purchased item keeps its key in ObscuredPrefs, as equipItem saves it.
		if (ObscuredPrefs.GetInt(itemKey.objectKey) == 1)
		{
			ObscuredPrefs.DeleteKey(itemKey.objectKey);
		}
	}

	void saveKey()
	{
		itemKey = Items[itemNumber].GetComponent<SaveObject>();
		PlayerPrefs.SetInt(itemKey.objectKey, 1);
	}

	/// <summary>
	/// Raises only the event that matches this object's name, with the zero-based index. Accessory
	/// slots also pass isEmpty so their labels can grey out.
	/// </summary>
	void UpdateFeatureText()
	{
		if (this.name == "Face")
		{
			UpdateFace(itemNumber);
		}
		if (this.name == "Hair")
		{
			UpdateHair(itemNumber);
		}
		if (this.name == "HairFade")
		{
			UpdateHairFade(itemNumber);
		}
		if (this.name == "FacialHair")
		{
			UpdateFacialHair(itemNumber);
		}
		if (this.name == "HeadAcc")
		{
			UpdateHeadAcc(itemNumber, isEmpty);
		}
		if (this.name == "Uniform")
		{
			UpdateUniform(itemNumber);
		}
		if (this.name == "BkArmAcc")
		{
			UpdateBkArmAcc(itemNumber, isEmpty);
		}
		if (this.name == "FrArmAcc")
		{
			UpdateFrArmAcc(itemNumber, isEmpty);
		}
		if (this.name == "BkLegAcc")
		{
			UpdateBkLegAcc(itemNumber, isEmpty);
		}
		if (this.name == "FrLegAcc")
		{
			UpdateFrLegAcc(itemNumber, isEmpty);
		}
		if (this.name == "Socks")
		{
			UpdateSocks(itemNumber);
		}
		if (this.name == "Shoes")
		{
			UpdateShoes(itemNumber);
		}
	}

	/// <summary>
	/// Rebuilds Items after an unlock using the same scan as Start. A newly unlocked child now
	/// passes the objectLocked filter and can shift later indices. isEmpty is cleared.
	/// </summary>
	void addNewItem(string parentName)
	{
		if (transform.root.name == "MyRival")
		{
			if (this.name == parentName)
			{
				itemNumber = 0;
				foundActiveItem = false;
				Items.Clear();

				foreach( Transform child in transform )
				{
					if (child.GetComponent<SaveObject>().objectLocked == false && child.GetComponent<SaveObject>().ignoreObject == false)
					{
						Items.Add(child.gameObject);
						if (foundActiveItem == false && child.gameObject.activeInHierarchy == false)
						{
							itemNumber++;
						}
						else
						{
							foundActiveItem = true;
						}
					}
				}

				if (foundActiveItem == false)
				{
					itemNumber = preset;
					Items[preset].SetActive(true);
				}

				itemAmount = Items.Count - 1;
				isEmpty = false;
			}
		}
	}

	void equipItem(string itemName, string parentName, bool isIAP)
	{
		if (transform.root.name == "MyRival")
		{
			if (this.name == parentName)
			{
				// Clears and hides the current item, then counts eligible children until it
				// reaches the one named itemName, which leaves itemNumber at that child's index in
				// Items. With eligible A, B, C and C named, the index is 2.
				deleteKey();
				Items[itemNumber].SetActive(false);
				itemNumber = 0;
				foundActiveItem = false;
				foreach( Transform child in transform )
				{
					if (child.GetComponent<SaveObject>().objectLocked == false && child.GetComponent<SaveObject>().ignoreObject == false)
					{
						if (foundActiveItem == false && child.name != itemName)
						{
							itemNumber++;
						}
						else
						{
							Items[itemNumber].SetActive(true);
							foundActiveItem = true;
							// Purchased items store their flag in ObscuredPrefs and other items
							// store it in PlayerPrefs; unequipItem removes it from the matching
							// store.
							if (isIAP)
							{
								itemKey = Items[itemNumber].GetComponent<SaveObject>();
								ObscuredPrefs.SetInt(itemKey.objectKey, 1);
							}
							else
							{
								saveKey();
							}
						}
					}
				}
			}
		}
	}

	void unequipItem(string itemName, string parentName, bool isIAP)
	{
		if (transform.root.name == "MyRival")
		{
			if (this.name == parentName)
			{
				// Removes the flag from the store chosen by isIAP, then swaps the shown item back
				// to the preset.
				if (isIAP)
				{
					itemKey = Items[itemNumber].GetComponent<SaveObject>();
					if (ObscuredPrefs.GetInt(itemKey.objectKey) == 1)
					{
						ObscuredPrefs.DeleteKey(itemKey.objectKey);
					}
				}
				else
				{
					itemKey = Items[itemNumber].GetComponent<SaveObject>();
					if (PlayerPrefs.HasKey(itemKey.objectKey))
					{
						PlayerPrefs.DeleteKey(itemKey.objectKey);
					}
				}
				Items[itemNumber].SetActive(false);
				itemNumber = preset;
				Items[itemNumber].SetActive(true);
			}
		}
	}

	void reactivateItems()
	{
		// Only P2 slots react. Every child is shown, including ignored and locked ones, then
		// resetComplete is raised once for each P2 slot.
		if (transform.root.name == "P2")
		{
			foreach( Transform child in transform )
			{
				child.gameObject.SetActive(true);
			}

			resetComplete();
		}
	}

	/// <summary>
	/// Re-reads which child is visible after a team update, using the same scan as Start, and
	/// recomputes isEmpty from the new count.
	/// </summary>
	void findActiveItem()
	{
		if (transform.root.name == "P2")
		{
			itemNumber = 0;
			foundActiveItem = false;
			Items.Clear();

			foreach( Transform child in transform )
			{
				if (child.GetComponent<SaveObject>().objectLocked == false && child.GetComponent<SaveObject>().ignoreObject == false)
				{
					Items.Add(child.gameObject);
					if (foundActiveItem == false && child.gameObject.activeInHierarchy == false)
					{
						itemNumber++;
					}
					else
					{
						foundActiveItem = true;
					}
				}
			}

			if (foundActiveItem == false)
			{
				itemNumber = preset;
				Items[preset].SetActive(true);
			}

			itemAmount = Items.Count - 1;
			isEmpty = Items.Count == 1;
		}
	}
}
