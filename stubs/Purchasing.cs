// Stand-in for the purchase SDK's delegate interface and Unity IAP's failure reasons
// (UnityEngine.Purchasing), as the game's purchase delegate uses them.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }
}

public interface IPurchaseDelegate
{
    void OnInitializeSuccess();
    void OnInitializeFailure(UnityEngine.Purchasing.InitializationFailureReason reason);
    void OnPurchaseComplete(string productId);
    void OnPurchaseFailure(string productId, UnityEngine.Purchasing.PurchaseFailureReason reason);
}
