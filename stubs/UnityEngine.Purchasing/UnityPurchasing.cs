// Stand-in for Unity IAP's UnityPurchasing: opens the stand-in store and reports it ready at once.
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener, builder._products);
			listener.OnInitialized(store, store);
		}
	}
}
