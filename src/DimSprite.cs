/*
 * Tints this object's sprite material grey (125) on QuitGame, Paused and UnlockCards, and white
 * (255) on StartGame and Unpaused, starting grey from Awake. An object named "Background" keeps
 * alpha 235 in both states; every other object stays opaque at 255.
 */
using UnityEngine;

public class DimSprite : MonoBehaviour
{
	public SpriteRenderer spriteColor;

	void Awake()
	{
		if (this.name == "Background")
		{
			spriteColor.material.color = new Color32(125, 125, 125, 235);
		}
		else
		{
			spriteColor.material.color = new Color32(125, 125, 125, 255);
		}
	}

	void OnEnable()
	{
		GameManager.StartGame += lightSprite;
		GameManager.QuitGame += dimSprite;
		GameManager.Paused += dimSprite;
		GameManager.Unpaused += lightSprite;
		GameManager.UnlockCards += dimSprite;
	}

	void OnDisable()
	{
		GameManager.StartGame -= lightSprite;
		GameManager.QuitGame -= dimSprite;
		GameManager.Paused -= dimSprite;
		GameManager.Unpaused -= lightSprite;
		GameManager.UnlockCards -= dimSprite;
	}

	void lightSprite()
	{
		if (this.name == "Background")
		{
			spriteColor.material.color = new Color32(255, 255, 255, 235);
		}
		else
		{
			spriteColor.material.color = new Color32(255, 255, 255, 255);
		}
	}

	void dimSprite()
	{
		if (this.name == "Background")
		{
			spriteColor.material.color = new Color32(125, 125, 125, 235);
		}
		else
		{
			spriteColor.material.color = new Color32(125, 125, 125, 255);
		}
	}
}
