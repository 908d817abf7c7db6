// Stand-in for Unity IAP's receipt types (UnityEngine.Purchasing.Security); nothing validates a receipt here, so these only carry a receipt's data.
using System;

namespace UnityEngine.Purchasing.Security
{
	public enum GooglePurchaseState
	{
		Purchased,
		Cancelled,
		Refunded
	}

	public class GooglePlayReceipt
	{
		public string productID { get; set; }
		public string transactionID { get; set; }
		public string purchaseToken { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
	}

	public class AppleInAppPurchaseReceipt
	{
		public int quantity { get; set; }
		public string productID { get; set; }
		public string transactionID { get; set; }
		public string originalTransactionIdentifier { get; set; }
		public DateTime subscriptionExpirationDate { get; set; }
		public DateTime cancellationDate { get; set; }
	}
}
