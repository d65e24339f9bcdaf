// Stand-in for Unity's BoxCollider2D: a box of a size (and offset) times the world scale.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }

		public override Bounds bounds {
			get {
				var scale = transform.lossyScale;
				var center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
				return new Bounds(center, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0));
			}
		}
	}
}
