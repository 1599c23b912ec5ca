// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing and its store (billing plug-in), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The billing stand-in: initialization answers with the builder's products (no store price); a purchase is
    /// declined unless a test sets StandInPays.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>Stand-in only: when true, purchases are paid. Only a test sets it.</summary>
        public static bool StandInPays;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = builder.products.ConvertAll(d => new Product(d));
            var store = new Store(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener m_Listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                m_Listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (StandInPays)
                    m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
                else
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
