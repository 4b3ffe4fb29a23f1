using UnityEngine;

/// <summary>
/// 漂浮文字的类型
/// </summary>
public  enum TipsType{
    /// <summary>
    /// 为空
    /// </summary>
    None,
    /// <summary>
    /// 飘动的左右边框没下面绿下框
    /// </summary>
    TipsFont,
    /// <summary>
    /// 飘动的中间有边框，字体为左右边框
    /// </summary>
    TipsLIconFont,
    /// <summary>
    /// 飘动的血量文字(掉血)，不知道怎么用
    /// </summary>
    TipsBlood,
    /// <summary>
    /// 模型特效??，不知道怎么用
    /// </summary>
    ModelEffect,
}
