// Stand-in for Unity UI's Graphic: something drawn on a canvas, with a colour.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
