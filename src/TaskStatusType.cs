using UnityEngine;
/// <summary>
/// 任务提示类型
/// </summary>
public enum TaskStatusType
{
    /// <summary>
    /// 没用
    /// </summary>
    Null,
}
