// Stand-in for Unity's Renderer: draw order and world bounds.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
