// Stand-in for Unity IAP's IExtensionProvider: a store's platform extras.
namespace UnityEngine.Purchasing
{
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}
}
