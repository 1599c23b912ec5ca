// Stand-in for Unity IAP's UnityEngine.Purchasing.IAppleExtensions (billing plug-in), written from the game's calls.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }
}
