// Stand-in for Unity IAP (UnityEngine.Purchasing) store connection: not the real library.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// One connect attempt. On its first frame it fails when the network is not reachable; else it
    /// hands over one product per asked definition, then reports the unfinished purchases.
    /// </summary>
    public class PurchasingConnection : MonoBehaviour
    {
        IStoreListener listener;
        List<ProductDefinition> definitions;

        internal void Begin(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            this.definitions = definitions;
        }

        void Update()
        {
            Destroy(gameObject);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }

            Product[] products = definitions.ConvertAll(definition => new Product(definition)).ToArray();
            listener.OnInitialized(new StoreController(products));
            foreach (Product product in products)
            {
                string id = product.definition.id;
                if (UnityPurchasing.UnfinishedPurchases.Contains(id)
                    && listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                    UnityPurchasing.UnfinishedPurchases.Remove(id);
            }
        }
    }
}
