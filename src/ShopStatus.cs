/// <summary>
/// A store item's is_sold value.
/// </summary>
public enum ShopStatus
{
    NotSold = 0,
    Sold = 1,
}
