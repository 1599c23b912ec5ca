// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder (billing plug-in), written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>Collects the products the game registers.</summary>
    public class ConfigurationBuilder
    {
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, id));
            return this;
        }
    }
}
