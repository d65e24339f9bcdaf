// Stand-in for Unity's Collider2D.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
