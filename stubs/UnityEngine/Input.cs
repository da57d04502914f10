// Stand-in for Unity's input (Input, Touch, TouchScreenKeyboard): the host sets the touches and keys of the next frame and types into the open keyboard.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { None, Escape }

	public enum TouchScreenKeyboardType { NumberPad }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return current = new TouchScreenKeyboard { text = text };
		}
	}
}
