/*
 * Holds one Unity IAP product's data. The constructor copies the product's definition id and the
 * store's localized metadata into properties with private setters, and DisplayPrice returns the
 * localized price string. A private helper maps a product id to an eIAPProduct value through a
 * static lookup table built on first use.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Allanex.Service
{
    public class IAPProduct
    {
        // 인앱상품명
        #region IAPProduct Id (only prefix)
        static System.Collections.Generic.Dictionary<string, int> dictByProductName;
        #endregion

        public IAPProduct(Product product)
        {
            //storeSpecificId 는 마켓에서쓰는 메타데이터값 프로젝트상에서의 id가아님
            Id = product.definition.id;
            // Price is the numeric decimal amount; LocalizedPrice is the price text formatted by
            // the store.
            Price = product.metadata.localizedPrice;
            LocalizedPrice = product.metadata.localizedPriceString;
            DisplayName = product.metadata.localizedTitle;
            Description = product.metadata.localizedDescription;
            CurrencyCode = product.metadata.isoCurrencyCode;
        }

        #region properties
        public string Id { get; private set; }
        public decimal Price { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }
        public string LocalizedPrice { get; private set; }
        public string CurrencyCode { get; private set; }
        /// <summary>
        /// Same value as LocalizedPrice, so both show identical text.
        /// </summary>
        public string DisplayPrice { get { return LocalizedPrice; } }
        #endregion

        #region method
        void printDebugLog()
        {
        }



        /// <summary>
        /// The id is mapped in two steps: string to int through the table, then int to enum through
        /// the switch. For example, the eighth table entry gives 7, which becomes Package_B.
        /// </summary>
        eIAPProduct getProductFlagById(string id)
        {
            // Fallback result: a null id or an id missing from the table returns Egg_2000. That is
            // the same value the first entry gives, so callers cannot tell these cases apart.
            eIAPProduct product = eIAPProduct.Egg_2000;

            if (id != null) {

                // The table is static, so it is built once and shared by every instance. Its
                // capacity of 10 matches the ten entries, and Add would throw on a repeated key.
                if (dictByProductName == null)
                {
                    dictByProductName = new System.Collections.Generic.Dictionary<string, int>(10);
                    dictByProductName.Add("com.wbw.candy.price2000", 0);
                    dictByProductName.Add("com.wbw.candy.price5000", 1);
                    dictByProductName.Add("com.wbw.candy.price10000", 2);
                    dictByProductName.Add("com.wbw.candy.price30000", 3);
                    dictByProductName.Add("com.wbw.candy.price50000", 4);
                    dictByProductName.Add("com.wbw.candy.price100000", 5);
                    dictByProductName.Add("com.wbw.pack.onetime.first.price5000", 6);
                    dictByProductName.Add("com.wbw.pack.onetime.first.price10000", 7);
                    dictByProductName.Add("com.wbw.pack.onetime.first.price30000", 8);
                    dictByProductName.Add("com.wbw.pack.onetime.first.price50000", 9);
                }

                int flag;
                if (dictByProductName.TryGetValue(id, out flag))
                {
                    // Each table value from 0 to 9 has a case; any other value would keep the
                    // fallback.
                    switch (flag)
                    {
                        case 0:
                            product = eIAPProduct.Egg_2000;
                            break;
                        case 1:
                            product = eIAPProduct.Egg_5000;
                            break;
                        case 2:
                            product = eIAPProduct.Egg_10000;
                            break;
                        case 3:
                            product = eIAPProduct.Egg_30000;
                            break;
                        case 4:
                            product = eIAPProduct.Egg_50000;
                            break;
                        case 5:
                            product = eIAPProduct.Egg_100000;
                            break;
                        case 6:
                            product = eIAPProduct.Package_A;
                            break;
                        case 7:
                            product = eIAPProduct.Package_B;
                            break;
                        case 8:
                            product = eIAPProduct.Package_C;
                            break;
                        case 9:
                            product = eIAPProduct.Package_D;
                            break;
                    }
                }
            }
            return product;
        }

        #endregion
    }
}
