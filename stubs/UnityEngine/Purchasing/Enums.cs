// Stand-in for Unity IAP's UnityEngine.Purchasing enums (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, Subscription }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { }
}
