// Stand-in for Unity IAP's UnityEngine.Purchasing.Product, ProductDefinition and ProductMetadata (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        public ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    /// <summary>What the store tells of a product; no store here, so no price.</summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }
}
