/// <summary>
/// The task screen's tabs, by the task type number that TaskCore groups tasks under.
/// </summary>
public enum TaskTypeMenu
{
    /// <summary>
    /// 成就
    /// </summary>
    CHENGJIU = 0,
    /// <summary>
    /// 新手
    /// </summary>
    XINSHOU = 1,
    /// <summary>
    /// 日常
    /// </summary>
    RICHANG = 2,
}
