// Stand-in for Unity's Screen: a 640x1136 portrait phone.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}
}
