/*
 * Keeps a feature button's label in step with the item index chosen in the character editor. Every
 * instance subscribes to all of the EditPlayer, SkinColor and HairColor events. Each handler
 * writes only when this label's parent object has the matching button name, so one event changes
 * one label. The label's text captured in Awake becomes the prefix, and the number is appended
 * after a space.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditFeatureText : MonoBehaviour
{
	/// <summary>
	/// Base label text read once. Every update rebuilds from it, so numbers never pile up: "Face"
	/// becomes "Face 3", then "Face 4", never "Face 3 4".
	/// </summary>
	private string featureName;
	public Text featureNumber;

	/// <summary>
	/// Awake runs before OnEnable, so featureName is captured before any handler can overwrite the
	/// label.
	/// </summary>
	void Awake()
	{
		featureName = featureNumber.text;
	}

	void OnEnable()
	{
		EditPlayer.UpdateFace += UpdateFaceText;
		EditPlayer.UpdateHair += UpdateHairText;
		EditPlayer.UpdateHairFade += UpdateHairFadeText;
		EditPlayer.UpdateFacialHair += UpdateFacialHairText;
		EditPlayer.UpdateHeadAcc += UpdateHeadAccText;
		EditPlayer.UpdateUniform += UpdateUniformText;
		EditPlayer.UpdateBkArmAcc += UpdateBkArmAccText;
		EditPlayer.UpdateFrArmAcc += UpdateFrArmAccText;
		EditPlayer.UpdateBkLegAcc += UpdateBkLegAccText;
		EditPlayer.UpdateFrLegAcc += UpdateFrLegAccText;
		EditPlayer.UpdateSocks += UpdateSocksText;
		EditPlayer.UpdateShoes += UpdateShoesText;
		SkinColor.UpdateSkinColor += UpdateSkinColorText;
		HairColor.UpdateHairColor += UpdateHairColorText;
	}

	/// <summary>
	/// Mirrors OnEnable exactly, so the static events stop calling a label that is disabled or
	/// destroyed.
	/// </summary>
	void OnDisable()
	{
		EditPlayer.UpdateFace -= UpdateFaceText;
		EditPlayer.UpdateHair -= UpdateHairText;
		EditPlayer.UpdateHairFade -= UpdateHairFadeText;
		EditPlayer.UpdateFacialHair -= UpdateFacialHairText;
		EditPlayer.UpdateHeadAcc -= UpdateHeadAccText;
		EditPlayer.UpdateUniform -= UpdateUniformText;
		EditPlayer.UpdateBkArmAcc -= UpdateBkArmAccText;
		EditPlayer.UpdateFrArmAcc -= UpdateFrArmAccText;
		EditPlayer.UpdateBkLegAcc -= UpdateBkLegAccText;
		EditPlayer.UpdateFrLegAcc -= UpdateFrLegAccText;
		EditPlayer.UpdateSocks -= UpdateSocksText;
		EditPlayer.UpdateShoes -= UpdateShoesText;
		SkinColor.UpdateSkinColor -= UpdateSkinColorText;
		HairColor.UpdateHairColor -= UpdateHairColorText;
	}

	void UpdateFaceText(int number)
	{
		// Converts the zero-based item index to a one-based display number: index 2 shows as 3.
		number++;
		// Every label hears this event; only the one under "Face Button" changes.
		if (this.transform.parent.name == "Face Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateHairText(int number)
	{
		number++;
		if (this.transform.parent.name == "Hair Style Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateHairFadeText(int number)
	{
		number++;
		if (this.transform.parent.name == "Hair Fade Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateFacialHairText(int number)
	{
		number++;
		if (this.transform.parent.name == "Facial Hair Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	/// <summary>
	/// Accessory handlers also get a flag from the sender. When it is set the label turns grey,
	/// otherwise white, and the number is updated either way.
	/// </summary>
	void UpdateHeadAccText(int number, bool isEmpty)
	{
		number++;
		if (this.transform.parent.name == "Head Acc Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
			if (isEmpty)
			{
				featureNumber.color = new Color(0.588f, 0.588f, 0.588f, 1.0f);
			}
			else
			{
				featureNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void UpdateUniformText(int number)
	{
		number++;
		if (this.transform.parent.name == "Uniform Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateBkArmAccText(int number, bool isEmpty)
	{
		number++;
		if (this.transform.parent.name == "Bk Arm Acc Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
			if (isEmpty)
			{
				featureNumber.color = new Color(0.588f, 0.588f, 0.588f, 1.0f);
			}
			else
			{
				featureNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void UpdateFrArmAccText(int number, bool isEmpty)
	{
		number++;
		if (this.transform.parent.name == "Fr Arm Acc Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
			if (isEmpty)
			{
				featureNumber.color = new Color(0.588f, 0.588f, 0.588f, 1.0f);
			}
			else
			{
				featureNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void UpdateBkLegAccText(int number, bool isEmpty)
	{
		number++;
		if (this.transform.parent.name == "Bk Leg Acc Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
			if (isEmpty)
			{
				featureNumber.color = new Color(0.588f, 0.588f, 0.588f, 1.0f);
			}
			else
			{
				featureNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void UpdateFrLegAccText(int number, bool isEmpty)
	{
		number++;
		if (this.transform.parent.name == "Fr Leg Acc Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
			if (isEmpty)
			{
				featureNumber.color = new Color(0.588f, 0.588f, 0.588f, 1.0f);
			}
			else
			{
				featureNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void UpdateSocksText(int number)
	{
		number++;
		if (this.transform.parent.name == "Socks Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateShoesText(int number)
	{
		number++;
		if (this.transform.parent.name == "Shoes Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	/// <summary>
	/// Colour indices are shown as received, with no +1, unlike the item handlers above.
	/// </summary>
	void UpdateSkinColorText(int number)
	{
		if (this.transform.parent.name == "Skin Color Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}

	void UpdateHairColorText(int number)
	{
		if (this.transform.parent.name == "Hair Color Button")
		{
			featureNumber.text = featureName + " " + number.ToString();
		}
	}
}
