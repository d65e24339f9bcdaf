// Stand-in for Unity's RaycastResult.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}
