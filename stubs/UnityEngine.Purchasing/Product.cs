// Stand-in for Unity IAP (UnityEngine.Purchasing) store products: not the real library.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    /// <summary>
    /// What the store tells of a product. The stand-in store holds no price list, so every value
    /// is empty, as the store answers for a product it has no listing for.
    /// </summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; private set; }
        public string localizedPriceString { get; private set; } = "";
        public string localizedTitle { get; private set; } = "";
        public string localizedDescription { get; private set; } = "";
        public string isoCurrencyCode { get; private set; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; private set; }
    }
}
