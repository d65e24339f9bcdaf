// Stand-in for uTools' uPlayTween: on a button, a click toggles its target panel's tween (opens
// or closes the panel).
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
	public class uPlayTween : MonoBehaviour, IPointerClickHandler
	{
		public uTweener tweenTarget;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && tweenTarget != null) tweenTarget.Toggle();
		}
	}
}
