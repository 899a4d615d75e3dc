namespace Allanex.Service
{
    /// <summary>
    /// In-app products. IAPProduct maps each store product id to one of these.
    /// </summary>
    public enum eIAPProduct
    {
        Egg_2000,
        Egg_5000,
        Egg_10000,
        Egg_30000,
        Egg_50000,
        Egg_100000,
        Package_A,
        Package_B,
        Package_C,
        Package_D,
    }
}
