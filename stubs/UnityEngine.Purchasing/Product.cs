// Stand-in for Unity IAP's Product: what the store tells about one product.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		public ProductMetadata metadata { get; private set; }
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		public Product(string id, string title, string description, decimal price, string currency, bool available)
		{
			definition = new ProductDefinition(id);
			metadata = new ProductMetadata(title, description, price, currency);
			availableToPurchase = available;
		}
	}
}
