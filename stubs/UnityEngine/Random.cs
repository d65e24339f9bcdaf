// Stand-in for Unity's Random: seeded by the host or a test; the int Range excludes max, the float
// Range includes both ends.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random(0);

		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		public static float value { get { return (float)_random.NextDouble(); } }
	}
}
