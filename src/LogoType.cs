/// <summary>
/// logo的子状态种类
/// </summary>
public enum LogoType
{
    /* 不存在或者没有加成 */
    /* 空 */
    NULL,

    /// <summary>
    /// 进入游戏逻辑交互
    /// </summary>
    Enter,
}
