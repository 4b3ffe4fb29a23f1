using UnityEngine;

/// <summary>
/// 新手引导状态
/// </summary>
public enum NewGuideStatus
{
    /// <summary>
    /// Members count 0 to 3 in order, so a default value reads as START. Reordering them changes
    /// any stored number.
    /// </summary>
    START,//从未开启新手
    CAMERA_DOWN,//镜头下落动画
	CAMERA_LEFT,
    DONE//完成新手

}
