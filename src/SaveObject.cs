/*
 * Shows or hides a saved item object using a key joined from the names of its root, grandparent,
 * parent and itself. Awake keeps an ordinary object active only if PlayerPrefs holds that key, and
 * an IAP object only if ObscuredPrefs holds 1 under it. Under root MyRival, the flag that
 * UnlockObject writes clears objectLocked. On TeamSelection.ReloadItems, objects under P2 redo the
 * key check and set ignoreObject when the team color their ItemColor selects is black.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SaveObject : MonoBehaviour
{
	[HideInInspector] public string objectKey;

	public ObscuredBool objectLocked = false;
	public bool ignoreObject;

	// This should be set to true if an object is a part of a custom team and shouldn't be revealed
	// when loading a brand new game. It will only be enabled if the object is unlocked.
	[SerializeField] private bool IAP;

	public TeamColors teamColors;
	public ItemColor itemColor;

	private Color32 Black = new Color32 (0, 0, 0, 255);

	private void OnEnable ()
	{
		TeamSelection.ReloadItems += ReloadObject;
	}

	private void OnDisable ()
	{
		TeamSelection.ReloadItems -= ReloadObject;
	}

	private void Awake ()
	{
		// Example: root A, grandparent B, parent C and object D give key ABCD, so renaming any of
		// them changes the key and can hide the object.
		objectKey = transform.root.name + transform.parent.parent.name + transform.parent.name + this.name;

		if (!IAP) {
			if (!(PlayerPrefs.HasKey (objectKey))) {
				gameObject.SetActive (false);
			}		
		}

		else {
			if ((ObscuredPrefs.GetInt(objectKey) != 1)) {
				gameObject.SetActive (false);
			}
		}

		if (transform.root.name == "MyRival") {

			// This flag key leaves out the grandparent name, unlike objectKey, and matches the key
			// UnlockObject writes.
			if (ObscuredPrefs.GetInt (transform.root.name + transform.parent.name + this.name) == 1) {
				objectLocked = false;
			}

			if (objectLocked) {
				gameObject.SetActive (false);
			}
		}
	}

	public void UnlockObject()
	{
		ObscuredPrefs.SetInt (transform.root.name + transform.parent.name + this.name, 1);
		objectLocked = false;
	}

	private void ReloadObject ()
	{
		if (transform.root.name == "P2") {
			
			objectKey = transform.root.name + transform.parent.parent.name + transform.parent.name + this.name;

			if(gameObject.GetComponent<ItemColor>() != null)
			{
				if(itemColor.primaryColor)
				{
					if(teamColors.primaryTeamColor == Black)
					{
						ignoreObject = true;
					}

					else
					{
						ignoreObject = false;
					}
				}

				else if(itemColor.secondaryColor)
				{
					if(teamColors.secondaryTeamColor == Black)
					{
						ignoreObject = true;
					}

					else
					{
						ignoreObject = false;
					}
				}

				else if(itemColor.tertiaryColor)
				{
					if(teamColors.tertiaryTeamColor == Black)
					{
						ignoreObject = true;
					}

					else
					{
						ignoreObject = false;
					}
				}

				else
				{
					ignoreObject = false;
				}
			}

			if (!(PlayerPrefs.HasKey (objectKey))) {
				gameObject.SetActive (false);
			}
		}
	}
}
