// Stand-in for Unity UI's Text: keeps its text.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}
}
