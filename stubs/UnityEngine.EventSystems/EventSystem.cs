// Stand-in for Unity's EventSystem: RaycastAll reports the UI Button that the current press is on,
// so scripts can ignore a touch that went to the UI.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		internal static Component _uiHit;

		void Awake()
		{
			current = this;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			if (_uiHit != null) raycastResults.Add(new RaycastResult { gameObject = _uiHit.gameObject });
		}
	}
}
