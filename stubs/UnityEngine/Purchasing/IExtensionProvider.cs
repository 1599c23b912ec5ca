// Stand-in for Unity IAP's UnityEngine.Purchasing.IExtensionProvider and IStoreExtension (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
}
