/*
 * Purchase outcomes: negative codes mark failed, cancelled or partly failed purchases, 0 to 7
 * other results, and 100 and 101 the states before a purchase and after its success.
 */
namespace Model {
	public enum PurchaseStatus {
		VerifySucceededButServerError = -5,
		PurchaseSucceededButServerError = -4,
		PurchaseSucceededButNotVerfied = -3,
		PurchaseFail = -2,
		PurchaseCancelled = -1,
		PurchasingUnavailable = 0,
		ExistingPurchasePending = 1,
		ProductUnavailable = 2,
		SignatureInvalid = 3,
		UserCancelled = 4,
		PaymentDeclined = 5,
		DuplicateTransaction = 6,
		Unknown = 7,
		BeforePurchase = 100,
		PurchaseSucceeded = 101,
	}
}
