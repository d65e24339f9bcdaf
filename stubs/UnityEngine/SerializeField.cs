// Stand-in for Unity's [SerializeField]: Instantiate copies a private field that carries it.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}
}
