// Stand-in for Unity IAP's ConfigurationBuilder: the products the game registers, in order.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		internal List<(string id, ProductType type)> _products = new List<(string id, ProductType type)>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			_products.Add((id, type));
			return this;
		}
	}
}
