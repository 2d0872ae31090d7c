// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): plain components that hold
// what the game's scripts set; nothing is drawn. A click reaches a button's listeners through OnPointerClick.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
	}

	public class ScrollRect : Component
	{
		public float horizontalNormalizedPosition;
	}

	public class Image : Component { }

	public class Button : Component
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();

		/// <summary>A click: the listeners run only while the button is active and interactable.</summary>
		public void OnPointerClick()
		{
			if (gameObject.activeInHierarchy && interactable) onClick.Invoke();
		}
	}
}
