// Stand-in for the Unity engine's UI, event system and scene management: the UI components hold
// their values as the engine does (fill and scrollbar values kept within 0 to 1), and
// ExecuteEvents hands a pointer event to the handlers of an object, as the event system does.
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
	}

	public class Scrollbar : Behaviour
	{
		float value_;

		public float value { get { return value_; } set { value_ = Mathf.Clamp01 (value); } }
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 velocity;
		public float horizontalNormalizedPosition;
		public RectTransform content;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag (PointerEventData eventData);
	}

	public delegate void EventFunction<T> (T handler, BaseEventData eventData);

	public static class ExecuteEvents
	{
		public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (handler, data) => handler.OnBeginDrag ((PointerEventData)data);

		/// <summary>
		/// Calls the event on every enabled handler of the object; returns whether one took it.
		/// </summary>
		public static bool Execute<T> (GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = target.components.OfType<T> ().Where (h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToList ();
			foreach (T handler in handlers)
				functor (handler, eventData);
			return handlers.Count > 0;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts call nothing here; a namespace holds a type so that using it compiles.
	public static class SceneManager
	{
	}
}
