// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseEventArgs (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
