// Stand-in for Unity IAP's ProductMetadata: a product's localised title, description and price.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public decimal localizedPrice { get; private set; }
		public string isoCurrencyCode { get; private set; }

		public ProductMetadata(string title, string description, decimal price, string currency)
		{
			localizedTitle = title;
			localizedDescription = description;
			localizedPrice = price;
			isoCurrencyCode = currency;
		}
	}
}
