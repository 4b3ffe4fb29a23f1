/// <summary>
/// SPEED is 1, so an unset 0 matches no member.
/// </summary>
public enum LONG_BUFF_TYPE
{
    /// <summary>
    /// 利用自身攻击速度&攻击距离+盾保的效果
    /// </summary>
    SPEED = 1,
}
