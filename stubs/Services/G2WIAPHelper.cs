// Stand-in for the game's store-price service wrapper (G2WIAPHelper): the store's prices, fixed, in the
// order callers index them: coin packs 1-3, combo mega pack, the three IAP cars, remove ads.
public static class G2WIAPHelper
{
    public static string[] DynamicPrices = { "$ 0.99", "$ 1.99", "$ 4.99", "$ 4.99", "$ 0.99", "$ 0.99", "$ 1.99", "$ 1.99" };
}
