// Stand-in for Unity IAP (UnityEngine.Purchasing) store connection: not the real library.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    /// <summary>The products an app asks the store for.</summary>
    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance()
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// Connects to the store; the store answers on the next engine frame (PurchasingConnection).
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// Test hook: ids of purchases paid but not finished. Empty unless a test adds one: the
        /// store then reports it after each connect until the listener completes it.
        /// </summary>
        public static List<string> UnfinishedPurchases = new List<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            new GameObject("UnityPurchasing").AddComponent<PurchasingConnection>().Begin(listener, builder.products);
        }
    }

    class StoreController : IStoreController
    {
        public StoreController(Product[] all)
        {
            products = new ProductCollection(all);
        }

        public ProductCollection products { get; private set; }
    }
}
