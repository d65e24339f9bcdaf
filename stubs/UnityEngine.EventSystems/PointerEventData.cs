// Stand-in for Unity's PointerEventData and the pointer-click handler interface.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
