/// <summary>
/// None is 0; EmailBox is 1 and BattleMap is 2.
/// </summary>
public enum LobbyType
{
    None,
    /// <summary>
    /// pvemail-邮箱界面
    /// </summary>
    EmailBox,

    /// <summary>
    /// 主界面快速关卡滚动
    /// </summary>
    BattleMap,
}
