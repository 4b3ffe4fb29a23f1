/// <summary>
/// Item ids that stand for a player property in reward lists; each is the property's number in
/// PropertyType, the same number the server uses for it in a reward.
/// </summary>
public enum EnumItemId
{
    /// <summary>
    /// 玩家经验 (PropertyType.LEVEL_EXP)
    /// </summary>
    EXP = 6,
}
