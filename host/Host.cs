using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: the scene built in code (Scene.cs) and the player's commands, each running frames at
/// 60 a second as a player would.
/// </summary>
public partial class Host
{
	public GameManager gameManager;
	public Menu menu;
	public Scoreboard scoreboard;
	public ShootBasketball myRival;
	public ShootBasketball player2;
	public TeamSelection teamSelection;
	public Clock clock;
	public CardShop cardShop;
	public PlayerProgress playerProgress;
	public AudioManager audioManager;

	GameOptions options;
	GooglePlayFunctions googlePlay;
	EveryPlayFunctions recording;
	UnityAds ads;
	UnityIAP iap;
	InfiniteScroll cardList;

	// The move button's pointer down and up reach both shooters' controllers.
	readonly List<PlayerController> moveControllers = new List<PlayerController>();

	// Touches in screen pixels; the move button sits in the bottom eighth, where no shot starts.
	const float MoveTouchX = 160, MoveTouchY = 40;
	const int MoveFrames = 6;

	/// <summary>
	/// Clicks the button of that name that is active in hierarchy, as the event system does.
	/// </summary>
	public void Press(string buttonName)
	{
		Button button = FindButton(buttonName);
		if (button == null)
		{
			throw new InvalidOperationException("No button \"" + buttonName + "\" on screen");
		}
		button.onClick.Invoke();
		EngineLoop.Frame();
	}

	public void Tap(float x, float y)
	{
		Touch(new Vector2(x, y), TouchPhase.Began);
		Touch(new Vector2(x, y), TouchPhase.Ended);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// A touch lands at 1, moves to 2 over a few frames, rests there holdSeconds and lifts.
	/// </summary>
	public void Drag(float x1, float y1, float x2, float y2, float holdSeconds)
	{
		Vector2 start = new Vector2(x1, y1), end = new Vector2(x2, y2);
		Touch(start, TouchPhase.Began);
		for (int i = 1; i <= MoveFrames; i++)
		{
			// The event system hands each move to the scroll on screen.
			if (cardList.gameObject.activeInHierarchy)
			{
				cardList.Drag((end - start) / MoveFrames);
			}
			Touch(start + (end - start) * ((float)i / MoveFrames), TouchPhase.Moved);
		}
		for (int i = 0; i < Frames(holdSeconds); i++)
		{
			Touch(end, TouchPhase.Stationary);
		}
		Touch(end, TouchPhase.Ended);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Holds the move button, slides the finger dx pixels and keeps it there holdSeconds, then lets
	/// go; past 100 pixels the shooter walks that way.
	/// </summary>
	public void Move(float dx, float holdSeconds)
	{
		if (FindButton("Move Button") == null)
		{
			throw new InvalidOperationException("No button \"Move Button\" on screen");
		}
		foreach (PlayerController controller in moveControllers)
		{
			controller.onMoveButtonPressed();
		}
		Drag(MoveTouchX, MoveTouchY, MoveTouchX + dx, MoveTouchY, holdSeconds);
		foreach (PlayerController controller in moveControllers)
		{
			controller.onMoveButtonUnpressed();
		}
	}

	/// <summary>
	/// Types into the on-screen keyboard last opened and closes it.
	/// </summary>
	public void Type(string text)
	{
		if (TouchScreenKeyboard.lastOpened == null)
		{
			throw new InvalidOperationException("No keyboard is open");
		}
		TouchScreenKeyboard.lastOpened.text = text;
		TouchScreenKeyboard.lastOpened.done = true;
		EngineLoop.Frame();
	}

	public void Wait(float seconds)
	{
		for (int i = 0; i < Frames(seconds); i++)
		{
			EngineLoop.Frame();
		}
	}

	/// <summary>
	/// The active texts, one a line as "object: text", then the buttons that can be pressed.
	/// </summary>
	public string Screen()
	{
		List<string> texts = new List<string>();
		List<string> buttons = new List<string>();
		foreach (GameObject root in roots)
		{
			Collect(root.transform, texts, buttons);
		}
		texts.Add("Buttons: " + string.Join(", ", buttons));
		return string.Join(Environment.NewLine, texts);
	}

	void Collect(Transform transform, List<string> texts, List<string> buttons)
	{
		if (!transform.gameObject.activeInHierarchy)
		{
			return;
		}
		Text text = transform.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
		{
			texts.Add(transform.name + ": " + text.text.Replace("\n", " / "));
		}
		Button button = transform.GetComponent<Button>();
		if (button != null && button.enabled)
		{
			buttons.Add(transform.name);
		}
		// A scrolled list is read as it stands on screen, left first.
		IEnumerable<Transform> children = transform.Cast<Transform>();
		if (transform == cardList.content)
		{
			children = children.OrderBy(child => child.localPosition.x);
		}
		foreach (Transform child in children)
		{
			Collect(child, texts, buttons);
		}
	}

	Button FindButton(string name)
	{
		foreach (GameObject root in roots)
		{
			GameObject found = Find(root.transform, name, true);
			if (found != null && found.GetComponent<Button>() != null)
			{
				return found.GetComponent<Button>();
			}
		}
		return null;
	}

	void Touch(Vector2 position, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = position, phase = phase } };
		EngineLoop.Frame();
	}

	static int Frames(float seconds)
	{
		return (int)Math.Round(seconds * 60);
	}

	// ---- finding scene objects by name ----

	GameObject FindObject(string name)
	{
		foreach (GameObject root in roots)
		{
			GameObject found = Find(root.transform, name, false);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	T Find<T>(string name)
	{
		return FindObject(name).GetComponent<T>();
	}

	static T Find<T>(GameObject parent, string name)
	{
		return Find(parent.transform, name, false).GetComponent<T>();
	}

	static GameObject Find(Transform transform, string name, bool activeOnly)
	{
		if (activeOnly && !transform.gameObject.activeInHierarchy)
		{
			return null;
		}
		if (transform.name == name)
		{
			return transform.gameObject;
		}
		foreach (Transform child in transform)
		{
			GameObject found = Find(child, name, activeOnly);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
