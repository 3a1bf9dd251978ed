// Stand-in for the Unity engine's UI, event system and Standard Assets' Antialiasing: components
// that hold their values; the host delivers pointer events by calling the handler interfaces.
using System.Linq;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get { return Object.FindObjectsOfType<EventSystem>().FirstOrDefault(); } }

		// Pointers reach the game only through the handler interfaces here, never over UI.
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}

	public class PointerEventData
	{
		public int pointerId;
		public Vector2 position;
		public Vector2 scrollDelta;
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}

namespace UnityStandardAssets.ImageEffects
{
	public class Antialiasing : UnityEngine.Behaviour { }
}
