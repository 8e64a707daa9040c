// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.EventSystems): components that hold state.
// Slider clamps its value to [minValue, maxValue] as Unity does.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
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
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		/// <summary>
		/// SetNativeSize does nothing here. Unity resizes the RectTransform to the sprite.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class Slider : Behaviour
	{
		float current, min, max = 1;
		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}

	public class Button : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour { }
}
