/// <summary>
/// Values are 1 to 4, numbered the same as HeChengMaterialType; 0 matches no member.
/// </summary>
public enum HeChengStatus
{
    None = 1,           //不可合成,材料不满足,金币不足
    NoMaterial = 2,     //无匹配材料
    Proxy = 3,          //有替代材料
    Perfect = 4,        //可合成
}
