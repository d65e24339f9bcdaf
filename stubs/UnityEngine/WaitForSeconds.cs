// Stand-in for Unity's WaitForSeconds: a coroutine resumes once that much frame time has passed.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		internal float _until;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}
}
