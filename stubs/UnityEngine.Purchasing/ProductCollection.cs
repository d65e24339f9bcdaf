// Stand-in for Unity IAP's ProductCollection: the store's products.
namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		public Product[] all { get; private set; }

		public ProductCollection(Product[] all)
		{
			this.all = all;
		}
	}
}
