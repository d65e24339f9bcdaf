// Stand-in for Unity's Texture2D: a blank picture of a size.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		// A 1x1 transparent PNG, what a blank screenshot is written as.
		internal static readonly byte[] _blankPng = System.Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGD4DwABBAEAwS2OUAAAAABJRU5ErkJggg==");

		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
