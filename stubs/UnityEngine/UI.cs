// Stand-in for Unity's UI components (UnityEngine.UI); a host clicks a Button through its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call)
			{
				listeners.Add(call);
			}

			public void RemoveAllListeners()
			{
				listeners.Clear();
			}

			/// <summary>
			/// Runs only AddListener's listeners; Unity also runs those set in the editor.
			/// </summary>
			public void Invoke()
			{
				foreach(Action call in listeners.ToArray())
					call();
			}
		}
	}
}
