// Stand-in for Unity's Time: every frame lasts the same, Player.FRAME_TIME.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void _advance(float dt)
		{
			deltaTime = dt;
			time += dt;
			frameCount++;
		}

		internal static void _reset()
		{
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}
	}
}
