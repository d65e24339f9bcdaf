// Stand-in for Unity's Physics2D: which 2D collider lies under a point, the highest sorting order
// first.
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Player._sceneComponents().OfType<Collider2D>()
				.Where(c => c.enabled && c.gameObject.activeInHierarchy && c.bounds.Contains(point))
				.OrderByDescending(c => { var r = c.GetComponent<Renderer>(); return r != null ? r.sortingOrder : 0; })
				.FirstOrDefault();
		}
	}
}
