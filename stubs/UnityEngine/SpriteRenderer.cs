// Stand-in for Unity's SpriteRenderer: keeps its sprite and colour; bounds are the sprite's size
// (100 pixels a unit) times the world scale.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }

		public override Bounds bounds {
			get {
				var scale = transform.lossyScale;
				float w = sprite != null ? sprite.rect.width / 100f : 0f;
				float h = sprite != null ? sprite.rect.height / 100f : 0f;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(w * scale.x), Mathf.Abs(h * scale.y), 0));
			}
		}
	}
}
