/// <summary>
/// None is 0, and the five content kinds follow as 1 to 5 in declared order.
/// </summary>
public enum FunctionNoticeType
{
    None,
    StarUpContent, //升星
    QualityUpContent,
    UnclockEliteContent,
    UnclockFunctionContent,
    UnclockShopContent,
}
