// Stand-in for the Unity engine: the UI components (UnityEngine.UI) and UnityEvent (UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		private Sprite overrideSpriteValue;

		public Sprite sprite;

		/// <summary>Reads back the sprite while no override is set, as in Unity.</summary>
		public Sprite overrideSprite
		{
			get { return overrideSpriteValue != null ? overrideSpriteValue : sprite; }
			set { overrideSpriteValue = value; }
		}
	}

	/// <summary>The start presses it with onClick.Invoke().</summary>
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();

		internal override void Copied() { onClick = new UnityEvent(); }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
		public float spacing;
	}

	public class LayoutElement : MonoBehaviour
	{
		public float minWidth;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		/// <summary>Calls the listeners in the order added.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}
}
