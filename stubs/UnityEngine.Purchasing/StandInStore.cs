// The store behind the Unity IAP stand-in, like Unity's editor fake store: each registered product
// is for sale with its id as title and description, at a fixed price. It answers unpaid (a purchase
// fails, a restore finds nothing) unless StandardPurchasingModule.approvePurchases is on: then a
// purchase completes, non-consumables are remembered, and a restore replays them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private const decimal PRICE = 0.99m;
		private const string CURRENCY = "USD";

		private IStoreListener listener;
		private HashSet<string> nonConsumables;

		public ProductCollection products { get; private set; }

		public StandInStore(IStoreListener listener, List<(string id, ProductType type)> registered)
		{
			this.listener = listener;
			products = new ProductCollection(registered.Select(r => new Product(r.id, r.id, r.id, PRICE, CURRENCY, true)).ToArray());
			nonConsumables = new HashSet<string>(registered.Where(r => r.type == ProductType.NonConsumable).Select(r => r.id));
		}

		public void InitiatePurchase(Product product)
		{
			if (!StandardPurchasingModule.approvePurchases) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			if (nonConsumables.Contains(product.definition.id)) StandardPurchasingModule._bought.Add(product.definition.id);
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public T GetExtension<T>() where T : class
		{
			return this as T;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			foreach (var p in products.all.Where(p => StandardPurchasingModule._bought.Contains(p.definition.id))) {
				listener.ProcessPurchase(new PurchaseEventArgs(p));
			}
			callback(true);
		}
	}
}
