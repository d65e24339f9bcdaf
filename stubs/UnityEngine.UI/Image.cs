// Stand-in for Unity UI's Image: keeps its sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
