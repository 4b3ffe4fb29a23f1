using UnityEngine;
/// <summary>
/// 任务显示状态
/// </summary>
public enum TaskContentState{
    /// <summary>
    /// up is 0, the default, and down is 1.
    /// </summary>
    up,down
}
