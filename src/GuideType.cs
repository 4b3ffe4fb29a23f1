/// <summary>
/// None is 0, the unset value; Dialog, BigSkill and GuideBtn are 1 to 3.
/// </summary>
public enum GuideType
{
    None,
    /// <summary>
    /// 对话框
    /// </summary>
    Dialog,
    /// <summary>
    /// 英雄大招
    /// </summary>
    BigSkill,
    /// <summary>
    /// 可点击按钮
    /// </summary>
    GuideBtn,
}
