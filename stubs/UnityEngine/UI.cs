// Stand-in for the Unity engine: the UI components and events that the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> calls = new List<Action>();

		public void AddListener(Action call) { calls.Add(call); }
		public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		List<Action<T0>> calls = new List<Action<T0>>();

		public void AddListener(Action<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg) { foreach (Action<T0> call in calls.ToArray()) call(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();

		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : Behaviour
	{
		float current;

		public RectTransform handleRect;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return current; }
			// Any value is stored as given in this stub, unlike Unity, which clamps it to the
			// slider's range, 0 to 1 by default.
			set
			{
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// NewMenu imports this namespace and uses nothing of it.
	public static class SceneManager { }
}
