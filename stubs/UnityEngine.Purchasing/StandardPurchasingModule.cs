// Stand-in for Unity IAP's StandardPurchasingModule. It also holds the stand-in store's state:
// approvePurchases, which only a test sets, and the non-consumables bought while it was on. Both
// are cleared on Player.onReset.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		/// <summary>Tests only: purchases succeed and restores replay them.</summary>
		public static bool approvePurchases;
		internal static HashSet<string> _bought = new HashSet<string>();

		static StandardPurchasingModule()
		{
			Player.onReset += () => {
				approvePurchases = false;
				_bought.Clear();
			};
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}
}
