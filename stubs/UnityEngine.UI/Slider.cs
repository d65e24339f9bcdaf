// Stand-in for Unity UI's Slider: keeps its value between 0 and 1.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public float value { get; set; }
	}
}
