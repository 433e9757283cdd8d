// Stand-in for the Unity engine: Input with touches, Screen and TouchScreenKeyboard, all set by the start.
namespace UnityEngine
{
	public static class Input
	{
		/// <summary>Settable here; the start puts the current touches in it.</summary>
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public static class Screen
	{
		internal const int DefaultWidth = 1920, DefaultHeight = 1080;

		public static int width = DefaultWidth;
		public static int height = DefaultHeight;
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	/// <summary>The start edits the last opened keyboard's text and sets done.</summary>
	public sealed class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard lastOpened;

		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			lastOpened = new TouchScreenKeyboard { text = text };
			return lastOpened;
		}
	}
}
