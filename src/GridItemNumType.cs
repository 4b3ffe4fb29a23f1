/// <summary>
/// None is 0; InBag is 1 and Custom is 2.
/// </summary>
public enum GridItemNumType
{
    None,
    InBag,  //背包数量
    Custom, //自定义数量
}
