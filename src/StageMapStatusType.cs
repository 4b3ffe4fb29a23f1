using UnityEngine;

/// <summary>
/// 关卡地图提示类型
/// </summary>
public enum StageMapStatusType
{
    /// <summary>
    /// 没用
    /// </summary>
    NULL,
}
