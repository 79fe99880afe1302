// Stand-in for the Unity engine: the UI components the scripts use. Nothing is drawn; the host's
// "show" command prints the active texts, images and buttons.
using UnityEngine;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		internal Color tint = Color.white;

		public Color color {
			get { return tint; }
			set { tint = value; }
		}
	}

	public class Text : Graphic
	{
		internal string value = "";

		public string text {
			get { return value; }
			set { this.value = value; }
		}
	}

	public class Image : Graphic
	{
		internal Sprite image;
		internal float fill = 1;

		public Sprite sprite {
			set { image = value; }
		}

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01 (value); }
		}
	}

	public class Selectable : UIBehaviour
	{
		internal bool isInteractable = true;

		public bool interactable {
			set { isInteractable = value; }
		}
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		internal float sliderValue;

		public float value {
			set { sliderValue = value; }
		}
	}

	public class ScrollRect : UIBehaviour
	{
		internal float vertical = 1;

		public float verticalNormalizedPosition {
			set { vertical = value; }
		}
	}
}
