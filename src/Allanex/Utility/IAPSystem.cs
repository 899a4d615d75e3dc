using System;
using System.Collections.Generic;
using Allanex.Service;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Allanex.Utility
{
    /// <summary>
    /// Connects to the store's billing. A connect attempt ends on a later frame; until then
    /// IsConnectingInProgress is true.
    /// </summary>
    public class IAPSystem : IStoreListener
    {
        #region IAPProduct Id
        // The ids IAPProduct maps: eggs are bought again and again, the first-time packs once.
        static string[] eggIds =
        {
            "com.wbw.candy.price2000", "com.wbw.candy.price5000", "com.wbw.candy.price10000",
            "com.wbw.candy.price30000", "com.wbw.candy.price50000", "com.wbw.candy.price100000",
        };
        static string[] packageIds =
        {
            "com.wbw.pack.onetime.first.price5000", "com.wbw.pack.onetime.first.price10000",
            "com.wbw.pack.onetime.first.price30000", "com.wbw.pack.onetime.first.price50000",
        };
        #endregion

        #region properties
        public bool IsConnected { get; private set; }
        public bool IsConnectingInProgress { get; private set; }
        /// <summary>One per store product, filled when the store connects.</summary>
        public List<IAPProduct> Products { get; private set; } = new List<IAPProduct>();
        #endregion

        #region method
        public void Initialize(Action<string> onRecoveryIAP)
        {
            this.onRecoveryIAP = onRecoveryIAP;
        }

        /// <summary>
        /// Does nothing while connected or while an attempt runs.
        /// </summary>
        public void Connect()
        {
            if (IsConnected || IsConnectingInProgress)
                return;

            IsConnectingInProgress = true;
            ConfigurationBuilder builder = ConfigurationBuilder.Instance();
            foreach (string id in eggIds)
                builder.AddProduct(id, ProductType.Consumable);
            foreach (string id in packageIds)
                builder.AddProduct(id, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }
        #endregion

        #region IStoreListener
        public void OnInitialized(IStoreController controller)
        {
            Products.Clear();
            foreach (Product product in controller.products.all)
                Products.Add(new IAPProduct(product));

            IsConnected = true;
            IsConnectingInProgress = false;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("IAP connect failed: " + error);
            IsConnectingInProgress = false;
        }

        /// <summary>
        /// Reached for a purchase paid but not finished: hands its id to the recovery callback and
        /// tells the store it is done.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            if (onRecoveryIAP != null)
                onRecoveryIAP(e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }
        #endregion

        #region field
        Action<string> onRecoveryIAP;
        #endregion
    }
}
