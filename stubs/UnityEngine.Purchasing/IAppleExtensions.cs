// Stand-in for Unity IAP's IAppleExtensions: restoring what the account bought.
using System;

namespace UnityEngine.Purchasing
{
	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}
}
