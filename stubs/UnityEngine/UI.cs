// Stand-in for the Unity engine's UI and event system: the widgets hold their state; the host
// presses buttons by calling the scripts' handlers.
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
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ScrollRect : MonoBehaviour
	{
		/// <summary>
		/// These drag handlers do nothing, where Unity's ScrollRect would begin, follow and end a
		/// drag of its content.
		/// </summary>
		public void OnBeginDrag (EventSystems.PointerEventData eventData)
		{
		}

		public void OnDrag (EventSystems.PointerEventData eventData)
		{
		}

		public void OnEndDrag (EventSystems.PointerEventData eventData)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit (PointerEventData eventData);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
}
