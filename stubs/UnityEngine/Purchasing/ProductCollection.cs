// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection (billing plug-in), written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly List<Product> m_Products;

        public ProductCollection(List<Product> products)
        {
            m_Products = products;
        }

        /// <summary>The product with this id, else null.</summary>
        public Product WithID(string id)
        {
            return m_Products.Find(p => p.definition.id == id);
        }
    }
}
