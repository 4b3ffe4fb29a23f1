/// <summary>
/// None is 0. Appending keeps the existing numbers; inserting a member shifts every later one.
/// </summary>
public enum ItemFuncType
{
    None,
    //购买
    BuyContent,
    //出售
    SellContent,
    //详细
    DetailContent,
    //合成
    HeChengContent,
    //装备属性界面
    EquipAttributeContent,
    //获取途径
    NormalAttributeContent,

    //碎片物品
    FragmentSourceContent,
}
