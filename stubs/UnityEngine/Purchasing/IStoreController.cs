// Stand-in for Unity IAP's UnityEngine.Purchasing.IStoreController (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
}
