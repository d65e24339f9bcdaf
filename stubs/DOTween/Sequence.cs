// Stand-in for DOTween's Sequence: the scripts only declare a field of this type.
namespace DG.Tweening
{
	public class Sequence
	{
	}
}
