/// <summary>
/// The store's identifiers: the rating page and the no-ads product.
/// </summary>
public static class Custom_IDN
{
    public static string[] NonConsumableProductIDs_Google = new string[] { "com.company.game.noads" };

    public static string GetRateLink()
    {
        return "market://details?id=com.company.game";
    }
}
