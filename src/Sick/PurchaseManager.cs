using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Sick
{
	/// <summary>
	/// In-app purchases through Unity IAP: the starter pack (ads off for good) and point packs.
	/// </summary>
	public class PurchaseManager : MonoBehaviour, IStoreListener
	{
		public const string STARTER_PACK = "StarterPack";

		// Points per pack. ShopIAPRow has icons for five products: the starter pack and four packs.
		private static readonly Dictionary<string, int> POINT_PACKS = new Dictionary<string, int>() {
			{ "Point100", 100 },
			{ "Point500", 500 },
			{ "Point1200", 1200 },
			{ "Point3000", 3000 },
		};

		private IStoreController controller;
		private IExtensionProvider extensions;

		void Awake()
		{
			// The starter pack is registered first: ShopIAPRow gives row 1 its description.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			builder.AddProduct(STARTER_PACK, ProductType.NonConsumable);
			foreach (var id in POINT_PACKS.Keys) {
				builder.AddProduct(id, ProductType.Consumable);
			}
			UnityPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// The store's products; empty until the store is ready.
		/// </summary>
		public List<Product> getList()
		{
			if (controller == null) return new List<Product>();
			return controller.products.all.ToList();
		}

		public void purchase(Product p)
		{
			if (controller == null) {
				Debug.Log("purchase: store not ready");
				return;
			}
			controller.InitiatePurchase(p);
		}

		/// <summary>
		/// The store replays ProcessPurchase for each non-consumable it finds bought.
		/// </summary>
		public void restorePurchases()
		{
			if (extensions == null) {
				Debug.Log("restore: store not ready");
				return;
			}
			extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("restore finished: " + result));
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.Log("store init failed: " + error);
		}

		/// <summary>
		/// A completed purchase (or a restored one): grant it, then tell the IAP rows.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			Product p = e.purchasedProduct;
			string id = p.definition.id;
			if (id == STARTER_PACK) {
				SaveWrapper.setBool("is_startar_unlocked", true);
				FindObjectOfType<AccountingModel>().setIsHideAds();
			} else if (POINT_PACKS.ContainsKey(id)) {
				FindObjectOfType<PointModel>().increasePoint(POINT_PACKS[id]);
			} else {
				Debug.Log("purchase: unknown product " + id);
				return PurchaseProcessingResult.Complete;
			}
			var data = new Hashtable();
			data["Product"] = p;
			NotificationCenter.DefaultCenter.PostNotification(this, "onPurchaseProduct", data);
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product p, PurchaseFailureReason reason)
		{
			// Nothing is granted.
			Debug.Log("purchase failed: " + p.definition.id + " " + reason);
		}
	}
}
