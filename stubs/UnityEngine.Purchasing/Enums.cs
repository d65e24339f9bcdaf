// Stand-ins for Unity IAP's small enums: ProductType, PurchaseProcessingResult,
// PurchaseFailureReason, InitializationFailureReason.
namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { PurchasingUnavailable }
}
