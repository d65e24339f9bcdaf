// Stand-ins for Unity's small enums: KeyCode, RuntimePlatform, SystemLanguage, NetworkReachability,
// SendMessageOptions.
namespace UnityEngine
{
	/// <summary>
	/// KeyCode, RuntimePlatform and SystemLanguage hold few of Unity's members here, at other
	/// numeric values.
	/// </summary>
	public enum KeyCode { None, Escape, Space, Return, Backspace, Menu }

	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage { English, Japanese }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
